/*
 * Checks whole disassemblies of sample files: FLEX 6800 and 6809 programs, S19 records, OS-9
 * modules, UniFLEX programs and files of no known format. Each test starts a Driver on a file,
 * sets options through the main form's check boxes, radio buttons or text boxes, presses Go, and
 * then compares listing lines, recorded message texts or files written beside the binary. Some
 * tests first build their binary with Driver.Flex or a byte array, or write .ctl, .sym and .cmt
 * files next to it, so the run reads those along with the binary.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Opens the binaries of tests/data (their bytes are listed in data/README.md) as a user does,
    /// presses Go and reads the listing and the files written beside the binary.
    /// </summary>
    public class DisassemblyTests
    {
        /// <summary>
        /// Sets a check box by name, on by default; passing false clears it, which the
        /// forced-addressing loop needs.
        /// </summary>
        private static void Check(Driver d, string name, bool on = true)
        {
            d.Get<CheckBox>(name).Checked = on;
        }

        [Fact]
        public void Flex6800WithOsEquatesAndAssemblyOutput()
        {
            using (Driver d = new Driver())
            {
                string binary = d.Data("flex6800.cmd");
                d.Answer("Yes").Start(binary);
                Check(d, "checkBoxUseOSEquates");
                Check(d, "checkBoxAssemblyOutput");
                d.Answer("No").Click("buttonGo");

                // Six lines from the first 0100 line: with OS equates, the jump to $AD03 shows
                // WARMS in place of a generated label.
                Assert.Equal(new[] { "0100  8E 01FF L0100      LDS      #L01FF",
                                     "0103  CE 0120            LDX      #L0120",
                                     "0106  BD 0110            JSR      L0110",
                                     "0109  A6 00              LDA A    $00,X",
                                     "010B  27 03              BEQ      L0110",
                                     "010D  7E AD03            JMP      WARMS" },
                             d.Lines.Skip(d.IndexOf("0100  8E")).Take(6).Select(l => l.TrimEnd()));
                Assert.Contains("0110  B6 0120 L0110      LDA A    L0120", d.Lines.Select(l => l.TrimEnd()));
                // The listing ends with an END line that names the start label.
                Assert.Equal("                         END      L0100", d.Lines.Last());

                // The .dis and .a68 outputs are named after the binary's base name with _sharp
                // added.
                string dis = File.ReadAllText(Path.Combine(d.Dir, "flex6800_sharp.dis"));
                Assert.Contains("010D  7E AD03            JMP      WARMS", dis);
                string a68 = File.ReadAllText(Path.Combine(d.Dir, "flex6800_sharp.a68"));
                // In the .a68 text the address and byte columns are dropped, so JMP follows
                // directly after the empty label field. Removing \r lets the match work on \n
                // alone.
                Assert.Contains("\n           JMP      WARMS", a68.Replace("\r", ""));
                Assert.Contains("WARMS      EQU      $AD03", a68);
                // No 010D address may appear anywhere in the assembler output.
                Assert.DoesNotContain("010D", a68);
            }
        }

        [Fact]
        public void WithoutOsEquatesAnOsEntryGetsAPlainLabel()
        {
            using (Driver d = new Driver())
            {
                d.Answer("Yes").Start(d.Data("flex6800.cmd"));
                d.Click("buttonGo");

                // Without equates, $AD03 becomes LAD03 with its own EQU line. No .a68 file is
                // written here, because the assembly-output box is left unchecked.
                Assert.Contains(d.Lines, l => l.StartsWith("010D  7E AD03            JMP      LAD03"));
                Assert.Contains(d.Lines, l => l.StartsWith("AD03          LAD03      EQU      $AD03"));
                Assert.False(File.Exists(Path.Combine(d.Dir, "flex6800_sharp.a68")));
            }
        }

        /// <summary>
        /// The expected 6809 listing, in its wider column layout. It covers indexed modes with
        /// zero, 5-bit, 8-bit, 16-bit, PC-relative and indirect offsets, auto increment and
        /// decrement, register transfers, stack masks, page 2 and page 3 opcodes, and long
        /// branches.
        /// </summary>
        private static readonly string[] code6809 =
        {
            "1000  10CE 1080   L1000      LDS       #L1080",
            "1004  8E   1040              LDX       #L1040",
            "1007  108E 1050              LDY       #L1050",
            "100B  A6   84                LDAA      ,X",
            "100D  A6   05                LDAA      5,X",
            "100F  A6   8810              LDAA      16,X",
            "1012  A6   890100            LDAA      256,X",
            "1016  A6   8C10              LDAA      L1029,PCR",
            "1019  A6   9F1040            LDAA      [L1040]",
            "101D  A6   80                LDAA      ,X+",
            "101F  A6   81                LDAA      ,X++",
            "1021  A6   A2                LDAA      ,-Y",
            "1023  A6   B4                LDAA      [,Y]",
            "1025  1F   89                TFR       A,B",
            "1027  1E   12                EXG       X,Y",
            "1029  34   16     L1029      PSHS      A,B,X",
            "102B  35   96                PULS      A,B,X,PCR",
            "102D  1083 1234              CMPD      #L1234",
            "1031  1183 0010              CMPU      #L0010",
            "1035  113F                   SWI3",
            "1037  1027 0005              LBEQ      L1040",
            "103B  17   0002              LBSR      L1040",
            "103E  39                     RTS",
        };

        private static void Disassemble6809(Driver d, string file, bool lowerCase = false)
        {
            string path = d.Data(file);
            if (lowerCase)
            {
                // Keeps the first two characters of each line and lowers the rest, so for an S19
                // file the record type stays upper case while its hex digits turn lower case.
                File.WriteAllLines(path, File.ReadAllLines(path).Select(l => l.Substring(0, 2) + l.Substring(2).ToLower()));
            }
            d.Answer("Yes").Start(path);
            d.Get<RadioButton>("radioButton6809").Checked = true;
            d.Answer("No").Click("buttonGo");
        }

        [Theory]
        [InlineData("flex6809.cmd")]
        [InlineData("code6809.s19")]
        [InlineData("code6809.s19", true)]
        public void Code6809FromFlexAndS19(string file, bool lowerCase = false)
        {
            using (Driver d = new Driver())
            {
                Disassemble6809(d, file, lowerCase);

                int start = d.IndexOf("1000  10CE");
                // The listing must match code6809 line for line from the first 1000 line,
                // whichever input format was read.
                Assert.Equal(code6809, d.Lines.Skip(start).Take(code6809.Length).Select(l => l.TrimEnd()));
                Assert.Equal("                             END      L1000", d.Lines.Last());
                Assert.Equal(0, d.Unanswered);
            }
        }

        [Fact]
        public void Os9ModuleHeaderAndServiceCalls()
        {
            using (Driver d = new Driver())
            {
                d.Answer("Yes").Start(d.Data("hello.os9"));
                // Opening an OS-9 module selects 6809 by itself, before Go is pressed.
                Assert.True(d.Get<RadioButton>("radioButton6809").Checked);
                d.Answer("No").Click("buttonGo");

                string[] lines = d.Lines.Select(l => l.TrimEnd()).ToArray();
                Assert.Contains("0000              L0000      FCB       $87,$CD", lines);
                Assert.Contains("0002       001D              FDB       L001D", lines);
                Assert.Contains("0009       0012              FDB       L0012", lines);
                Assert.Contains("000D              L000D      FCS       'Hello'", lines);
                // 103F with its following byte lists as OS9 plus a service name, and the name gets
                // an EQU line.
                Assert.Contains("0014  103F 8A                OS9       I$Write", lines);
                Assert.Contains("0017  103F 06                OS9       F$Exit", lines);
                Assert.Contains("001A                         EMOD       $12,$34,$56", lines);
                Assert.Contains("008A              I$Write    EQU      $008A", lines);
            }
        }

        [Fact]
        public void ModulesOfAMultiModuleFileAreWrittenToTheirFolder()
        {
            using (Driver d = new Driver())
            {
                string binary = d.Data("two.os9");
                d.Answer("Yes").Answer("Yes").Start(binary);

                // The second recorded message must mention multiple modules.
                Assert.Contains("multiple modules", d.Messages[1]);
                byte[] all = File.ReadAllBytes(binary);
                string folder = binary + "_Modules";
                // The first 29 bytes go to a file named First and the rest to Secnd, inside a
                // folder named after the binary with _Modules added.
                Assert.Equal(all.Take(29), File.ReadAllBytes(Path.Combine(folder, "First")));
                Assert.Equal(all.Skip(29), File.ReadAllBytes(Path.Combine(folder, "Secnd")));
            }
        }

        [Fact]
        public void UniflexSystemCallsWithInlineParameters()
        {
            using (Driver d = new Driver())
            {
                d.Answer("Yes").Start(d.Data("prog.uf"));
                d.Answer("No").Click("buttonGo");

                Assert.Contains(d.Lines, l => l.Trim() == "*  header byte(BNHEAD)            $02");
                // The trailing space in the expected prefix makes sure nothing else follows the
                // call's parameters.
                Assert.Contains(d.Lines, l => l.StartsWith("0002  113F 0D                sys       write,L0020,5 "));
                Assert.Contains(d.Lines, l => l.StartsWith("0009  113F 05                sys       term "));
                Assert.Contains(d.Lines, l => l.StartsWith("000C  39                     RTS"));
            }
        }

        [Fact]
        public void ARenamedLabelKeepsTheEndCommentOfAUniflexCall()
        {
            using (Driver d = new Driver())
            {
                // prog.uf with sys chdir,$0020 (one address parameter) in place of sys write.
                byte[] file = File.ReadAllBytes(d.Data("prog.uf"));
                file[0x1C] = 0x15; file[0x1F] = 0x12; file[0x20] = 0x12;
                // The .cmt file is written before Start, so its end comment on 0002 is read
                // together with the binary.
                File.WriteAllText(Path.Combine(d.Dir, "chdir.cmt"), "0002,0,E,end note\n");
                d.Answer("Yes").Start(d.Write("chdir.uf", file));
                d.Click("buttonGo");
                d.Select(d.IndexOf("0020  "));
                // Renaming 0020 to MSG must rewrite the call's parameter while keeping the end
                // comment on the same line.
                d.Answer(f => { f.Get<TextBox>("textBoxLabel").Text = "MSG"; Driver.Press(f, "OK"); }).Key('\r');

                string call = d.Lines.Single(l => l.StartsWith("0002  113F 15"));
                Assert.Contains("sys       chdir,MSG ", call);
                Assert.EndsWith(" end note", call.TrimEnd());
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData(new byte[] { 0, 0, 0, 0, 2, 0 })]
        public void UnknownFormatIsReportedAndNothingIsLoaded(byte[] bytes)
        {
            using (Driver d = new Driver())
            {
                // null uses a text file from the data folder; otherwise the given bytes are
                // written as raw.bin.
                d.Answer("OK").Start(bytes == null ? d.Data("notes.txt") : d.Write("raw.bin", bytes));
                d.Answer("OK").Click("buttonGo");

                // Both Start and Go report the same message.
                Assert.Equal(new[] { "Unknown File Format - cannot proceed.", "Unknown File Format - cannot proceed." }, d.Messages);
                // No line may look like a code line: four hex digits, two spaces, then two hex
                // digits.
                Assert.DoesNotContain(d.Lines, l => System.Text.RegularExpressions.Regex.IsMatch(l, "^[0-9A-F]{4}  [0-9A-F]{2}"));
            }
        }

        [Fact]
        public void Direct6800OperandsAndBackwardBranchAndTheirForcedForms()
        {
            // LDAA $20, STAB $21, LDAA $0022, BRA -10, RTS
            foreach (bool force in new[] { false, true })
            {
                using (Driver d = new Driver())
                {
                    d.Answer("No").Start(d.Write("dir.cmd", Driver.Flex(0x100, 0x96, 0x20, 0xD7, 0x21, 0xB6, 0x00, 0x22, 0x20, 0xF6, 0x39)));
                    Check(d, "checkBoxForceDirectExtendedAddressing", force);
                    d.Answer("No").Click("buttonGo");

                    // With forcing on, direct operands get < and extended ones get >, so the
                    // extended load of $0022 shows its form even though the address fits direct
                    // mode.
                    string direct = force ? "<" : "", extended = force ? ">" : "";
                    Assert.Equal(new[]
                    {
                        "0100  96 20   L0100      LDA A    " + direct + "L0020",
                        "0102  D7 21              STA B    " + direct + "L0021",
                        "0104  B6 0022            LDA A    " + extended + "L0022",
                        "0107  20 F6              BRA      L00FF",
                        "0109  39                 RTS",
                    }, d.Lines.Where(l => l.StartsWith("01")).Select(l => l.TrimEnd()));
                    // BRA at $0107 with offset -10 targets $0109 - 10 = $00FF, an address before
                    // the program, so that label needs an EQU line.
                    Assert.Contains("00FF          L00FF      EQU      $00FF", d.Lines);
                }
            }
        }

        [Fact]
        public void MaxSymbolSizeWidensTheLabelColumn()
        {
            using (Driver d = new Driver())
            {
                d.Answer("Yes").Start(d.Data("flex6800.cmd"));
                // A size of 12 is saved as maxsymbolsize,12 in the control file written beside the
                // binary.
                d.Get<TextBox>("textBoxMaxSymbolSize").Text = "12";
                d.Answer("Yes").Click("buttonGo");

                Assert.Contains("maxsymbolsize,12", File.ReadAllLines(Path.Combine(d.Dir, "flex6800.ctl")));
                // The operand column starts four spaces later than in the other tests' JSR line.
                Assert.Contains(d.Lines, l => l.StartsWith("0106  BD 0110                JSR      L0110"));
            }
        }

        [Fact]
        public void FillUnusedWithRmbAndForceExtendedAddressing()
        {
            using (Driver d = new Driver())
            {
                // A named label in the gap $0114-$011F starts its own reserve line, and a
                // comment before the gap's first address stands before it.
                string binary = d.Data("flex6800.cmd");
                File.WriteAllText(Path.Combine(d.Dir, "flex6800.sym"), "0118,BUFFER\n");
                File.WriteAllText(Path.Combine(d.Dir, "flex6800.cmt"), "0114,0,B,free space\n");
                d.Answer("Yes").Start(binary);
                Check(d, "checkBoxFillUnusedWithRMB");
                Check(d, "checkBoxForceDirectExtendedAddressing");
                d.Answer("No").Click("buttonGo");

                Assert.Contains(d.Lines, l => l.StartsWith("0110  B6 0120 L0110      LDA A    >L0120"));
                // The unused space from $0114 splits at BUFFER: RMB 4 covers $0114-$0117 and RMB 8
                // covers $0118-$011F, up to the data at $0120.
                int gap = d.IndexOf("0114                     RMB      4");
                // One line lies between the * comment and the RMB line it stands before.
                Assert.Equal("              * free space", d.Lines[gap - 2]);
                Assert.Equal("0118          BUFFER     RMB      8", d.Lines[gap + 1]);
            }
        }

        [Fact]
        public void AnAfterCommentStaysUnderItsLineAtEveryGap()
        {
            using (Driver d = new Driver())
            {
                byte[] file = { 2, 1, 0, 2, 0x41, 0x42, 2, 1, 0x10, 2, 0x43, 0x44, 2, 1, 0x20, 1, 0x39, 0x16, 1, 0x20 };
                // Controls mark 0100 and 0110 as H and 0120 as I, and each H line has an after
                // comment to follow through the unused space around it.
                File.WriteAllText(Path.Combine(d.Dir, "gaps.ctl"), "options\nprocessor,6800\nflexmodule,Y\naddresscontrols\n0100,H\n0110,H\n0120,I\n");
                File.WriteAllText(Path.Combine(d.Dir, "gaps.cmt"), "0100,0,N,after one\n0110,0,N,after two\n");
                d.Start(d.Write("gaps.cmd", file));
                d.Click("buttonGo");

                foreach (string after in new[] { "after one", "after two" })
                {
                    // The line just above each after comment must start with 01, so the comment
                    // stays under its own line and not under a reserve or gap line.
                    Assert.StartsWith("01", d.Lines[d.Lines.FindIndex(l => l.EndsWith(after)) - 1]);
                }
            }
        }
    
        [Fact]
        public void PauseHoldsARunContinueResumesItAndCancelEndsIt()
        {
            using (Driver d = new Driver())
            {
                // 12000 NOPs at $1000 in 0x02 records of 250 bytes.
                byte[] file = Enumerable.Range(0, 48).SelectMany(r => new byte[] { 2, (byte)(0x10 + r * 250 / 256), (byte)(r * 250), 250 }
                    .Concat(Enumerable.Repeat((byte)0x01, 250))).ToArray();
                // 48 records of 250 bytes give 12000 NOPs; record r starts at $1000 + 250r, so r =
                // 2 starts at $11F4.
                d.Answer("Yes").Start(d.Write("nops.cmd", file));
                Button pause = d.Get<Button>("buttonPause");
                int step = 0, heldAt = 0;
                string pausedText = null;
                // A WinForms Timer ticks on the UI thread, so the ticks only arrive while the Go
                // run keeps pumping window messages.
                Timer timer = new Timer { Interval = 20 };
                timer.Tick += (s, e) =>
                {
                    int count = d.Listing.Items.Count;
                    // Tick 0 pauses and reads the button text, tick 1 records the line count, tick
                    // 3 checks the count has not grown and continues, and tick 5 checks that it
                    // grew and cancels; ticks 2 and 4 only wait.
                    switch (step++)
                    {
                        case 0: pause.PerformClick(); pausedText = pause.Text; break;
                        case 1: heldAt = count; break;
                        case 3: Assert.Equal(heldAt, count); pause.PerformClick(); break;
                        case 5: Assert.True(count > heldAt); d.Click("buttonCancel"); timer.Stop(); break;
                    }
                };
                timer.Start();
                d.Click("buttonGo");
                timer.Dispose();

                Assert.Equal("Con&tinue", pausedText);
                // step reaches 6 because the tick that cancels also stops the timer, and no later
                // tick runs.
                Assert.Equal(6, step);
                // Cancelling ends the run before the END line is listed, and Go is enabled again
                // while Pause is not.
                Assert.DoesNotContain(d.Lines, l => l.Contains("END"));
                Assert.True(d.Get<Button>("buttonGo").Enabled);
                Assert.False(pause.Enabled);

                timer = new Timer { Interval = 20 };
                timer.Tick += (s, e) => { d.Click("buttonCancel"); timer.Stop(); };
                timer.Start();
                d.Click("buttonGo");
                timer.Dispose();
                // A second run cancelled on the first tick leaves a bare * as the first line.
                Assert.Equal("*", d.Lines[0].Trim());
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace DA68Sharp
{
    /// <summary>
    /// Lists the loaded address ranges; selectedAddress is the start of the picked one as four
    /// hex digits, "" when none was picked.
    /// </summary>
    public class frmShowLoadRanges : frmShowSubRoutines
    {
        public frmShowLoadRanges(List<LOADEDRANGE> loadedRanges)
            : base("Memory loaded ranges", "End", loadedRanges.Select(r => new[] { r.start.ToString("X4"), r.end.ToString("X4") }))
        {
        }
    }
}

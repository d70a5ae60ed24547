using System;
using System.Collections.Generic;

namespace ElvaLin.Model
{
    // A group of reports: it opens its own overview view and lists its reports under it.
    public class ReportGroup : PrintView
    {
        public ReportGroup(string name, Type viewType) : base(name, viewType)
        {
        }

        public IEnumerable<PrintView> Item { get; set; }
    }
}

using System;

namespace ElvaLin.Model
{
    // A report the home window lists: its display name and the view it opens. A null view type,
    // as for a heading, opens nothing.
    public class PrintView
    {
        public PrintView(string name, Type viewType)
        {
            Name = name;
            ViewType = viewType;
        }

        public string Name { get; }
        public Type ViewType { get; }
    }
}

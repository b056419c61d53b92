/*
 * Holds one block of formatted support text. It has a kind, a first list number (0 by default) and
 * lines, each line being a list of parts. The line list starts empty.
 */
using System.Collections.Generic;

namespace SSHManWeb.Shared.Models
{
    public class SupportTextBlockModel
    {
        public SupportTextBlockModel(SupportTextBlockKind kind, int firstListNumber = 0)
        {
            Kind = kind;
            FirstListNumber = firstListNumber;
            Lines = new List<List<SupportTextPartModel>>();
        }

        public SupportTextBlockKind Kind { get; }

        public int FirstListNumber { get; }

        public List<List<SupportTextPartModel>> Lines { get; }
    }
}

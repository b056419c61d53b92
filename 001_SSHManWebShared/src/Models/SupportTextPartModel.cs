/*
 * Pairs one text segment with a bold flag, so that a line can mix bold and plain parts.
 */
namespace SSHManWeb.Shared.Models
{
    public class SupportTextPartModel
    {
        public SupportTextPartModel(SupportTextSegmentModel segment, bool isBold)
        {
            Segment = segment;
            IsBold = isBold;
        }

        public SupportTextSegmentModel Segment { get; }

        public bool IsBold { get; }
    }
}

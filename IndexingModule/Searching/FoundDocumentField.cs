/*
 * Carries one stored field of a hit: its name, its string value, and whether it was indexed and
 * tokenized.
 */
using System.Diagnostics;

namespace IndexingModule.Searching
{
    [DebuggerDisplay("Name = {Name}, Value = {Value}")]
    public class FoundDocumentField
    {
        public string Name { get; set; }

        public bool IsTokenized { get; set; }
        public bool IsIndexed { get; set; }
        public string Value { get; set; }
    }
}

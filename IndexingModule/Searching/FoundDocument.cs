/*
 * Holds one search hit with its score and its stored fields.
 */
using System.Diagnostics.CodeAnalysis;

namespace IndexingModule.Searching
{
    public class FoundDocument
    {
        public float Score { get; set; }
        public ICollection<FoundDocumentField> Fields { get; set; }

        /// <summary>
        /// Joins the values of all fields with this name using commas, so values "a" and "b" give
        /// "a,b"; returns null when no field has the name.
        /// </summary>
        public string? this[string fieldName]
        {
            get
            {
                var values = Fields.Where(e => e.Name == fieldName)
                    .Select(e=> e.Value)
                    .ToArray();
                if(values.Length == 0) { return null; }
                return string.Join(",",  values);
            }
        }
    }




}

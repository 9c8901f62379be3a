/*
 * Holds a document's name together with its list of history coincidences; both properties start
 * non-null, with an empty name and an empty list.
 */
using System.Collections.Generic;

namespace Caldetor
{
    public class DocumentCoincidences2
    {
        public string DocumentName { get; set; } = "";
        public List<HistoryCoincidence2> Coincidences { get; set; } = new List<HistoryCoincidence2>();
    }
}

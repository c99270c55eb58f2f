/*
 * A primary sort followed by ordered follow-up sorts. nextSorts starts as an empty list, and
 * defaultSort starts as null.
 */
using System.Collections.Generic;

namespace JalviNo.CalteNo.Common
{
    public class SortMap
    {
        public SortMap()
        {
            this.nextSorts = new List<SortExpression>();

        }

        public SortExpression defaultSort { get; set; }

        public List<SortExpression> nextSorts { get; set; }

    }
}

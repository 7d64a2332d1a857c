/*
 * Plain data for copy steps. Each CopyAction holds a source, destination, bitness flag and
 * message, and CopyActionList wraps a List of them with count, add, remove and clear.
 */
using System.Collections.Generic;

namespace TeldeVik.Objects
{
    public class CopyAction
    {
        public CopyAction()
        { }

        public string Source {get;set;} 

        public string Destination {get;set;}

        public bool Is64Bit { get; set; }

        public string Message { get; set; } 
    }

    public class CopyActionList
    {
        public CopyActionList()
        {
            List = new List<CopyAction>();
        }

        public List<CopyAction> List { get; }

        public int Count
        {
            get { return List.Count; }
        }

        public void Add(CopyAction item)
        {
            List.Add(item);
        }

        /// <summary>
        /// CopyAction does not override Equals, so Remove matches only the same instance and
        /// returns false when that instance is not in the list.
        /// </summary>
        public bool Remove(CopyAction item)
        {
            return List.Remove(item);
        }

        public void Clear()
        {
            List.Clear();
        }
    }
}

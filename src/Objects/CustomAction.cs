/*
 * Plain data for custom command steps. Each CustomAction holds a name, command, arguments and
 * message, and CustomActionList wraps a List of them with count, add, remove and clear.
 */
using System.Collections.Generic;

namespace TeldeVik.Objects
{
    public class CustomAction
    {
        public CustomAction()
        { }

        public string Name {get;set;} 

        public string Command {get;set;}

        public string Arguments {get;set;} 

        public string Message { get; set; } 
    }

    public class CustomActionList
    {
        public CustomActionList()
        {
            List = new List<CustomAction>();
        }

        public List<CustomAction> List { get;}

        public int Count
        {
            get { return List.Count; }
        }

        public void Add( CustomAction item)
        {
            List.Add(item);
        }

        /// <summary>
        /// CustomAction does not override Equals, so this matches by reference and returns false
        /// when the instance is not in the list.
        /// </summary>
        public bool Remove(CustomAction item)
        {
            return List.Remove(item);
        }

        public void Clear()
        {
            List.Clear();
        }
    }
}

// Stand-in for UnityScript's JavaScript-style Array (UnityScript.Lang), as GameScript uses it.
using System.Collections.Generic;

namespace UnityScript.Lang{
    public class Array{
        private readonly List<object> items = new List<object>();

        public int length{
            get{ return items.Count; }
        }

        // Setting past the end grows the array
        public object this[int index]{
            get{ return items[index]; }
            set{
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public void Push(object item){
            items.Add(item);
        }

        public void Add(object item){
            Push(item);
        }

        public string join(string separator){
            return string.Join(separator, items);
        }
    }
}

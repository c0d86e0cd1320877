/*
 * Holds inspector-filled name tables that map a name to one GameObject or to an array of them.
 * Callers look them up by name, and each lookup is a linear scan where the first match wins.
 */
using UnityEngine;
namespace UI
{
    public class UILink : MonoBehaviour
    {
        public string desc;
        [System.Serializable]
        public class Data
        {
            public string name;
            public string tips;
            public GameObject linkObj;
        }
        [System.Serializable]
        public class ArrayData
        {
            public string name;
            public string tips;
            public GameObject[] linkObjs;
        }

        public Data[] Links;
        public ArrayData[] arrLinks;

        /// <summary>
        /// Returns the first entry whose name equals linkName, or null when none match. An entry with a
        /// null name throws.
        /// </summary>
        internal GameObject Get(string linkName)
        {
            // A null Links array throws here; with duplicate names, later entries are never
            // returned.
            for (int i = 0; i < Links.Length; i++)
            {
                Data obj= Links[i];
                if (obj.name.Equals(linkName))
                {
                    return obj.linkObj;
                }
            }

            return null;
            
        }

        /// <summary>
        /// Follows the same rules as Get over arrLinks: the first matching name wins, a miss
        /// returns null, and an entry with a null name throws. A match can still return a null
        /// linkObjs.
        /// </summary>
        internal GameObject[] GetArray(string linkName)
        {
            for (int i = 0; i < arrLinks.Length; i++)
            {
                ArrayData obj = arrLinks[i];
                if (obj.name.Equals(linkName))
                {
                    return obj.linkObjs;
                }
            }

            return null;

        }

        
    }

}

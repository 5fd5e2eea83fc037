/*
 * Small extension helpers: one reads a WWWForm body as UTF-8 text, the other removes every item
 * equal to a given value from a Stack and keeps the remaining items in their old order.
 */
using System.Collections.Generic;

namespace Modules.App.Extensions
{
    public static class CustomExtensions
    {
        /// <summary>
        /// Returns an empty string, never null, when the form is null or its body is null or empty.
        /// </summary>
        public static string GetStringData(this UnityEngine.WWWForm form)
        {
            string data = string.Empty;
            if(form == null)
            {
                return data;
            }
            var bytes = form.data;
            if (bytes != null && bytes.Length > 0)
            {
                data = System.Text.Encoding.UTF8.GetString(bytes);
            }

            return data;
        }

        /// <summary>
        /// Pops all items into a list from the top down, skipping matches, then pushes them back
        /// from the end so the old top is on top again; e.g. top A,B,A,C without A becomes top B,C.
        /// </summary>
        public static void RemoveObject<T>(this Stack<T> stack, T exceptedObject)
        {
            var tempList = new List<T>();
            while (stack.Count > 0)
            {
                T candidate = stack.Pop();
                if (!candidate.Equals(exceptedObject))
                {
                    tempList.Add(candidate);
                }
            }

            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                stack.Push(tempList[i]);
            }
        }
    }
}

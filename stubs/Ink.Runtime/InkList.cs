// Stand-in for the ink runtime (not the original engine): a set of list items, each with its value
// (its place in the list definition, from 1). Items can only come from the story's list definitions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ink.Runtime
{
    public class InkList : Dictionary<InkListItem, int>
    {
        private readonly Story originStory;
        private readonly List<string> originNames;

        public InkList(string singleOriginListName, Story originStory)
        {
            if (!originStory.ListDefinitions.ContainsKey(singleOriginListName))
            {
                throw new ArgumentException("The story defines no list named " + singleOriginListName);
            }
            this.originStory = originStory;
            originNames = new List<string> { singleOriginListName };
        }

        internal InkList(Story originStory, IEnumerable<string> originNames)
        {
            this.originStory = originStory;
            this.originNames = originNames.ToList();
        }

        /// <summary>
        /// Every item of the lists this list's items come from.
        /// </summary>
        public InkList all
        {
            get
            {
                var everything = new InkList(originStory, originNames);
                foreach (var origin in originNames)
                {
                    var items = originStory.ListDefinitions[origin];
                    for (var index = 0; index < items.Count; index++)
                    {
                        everything[new InkListItem(origin, items[index])] = index + 1;
                    }
                }
                return everything;
            }
        }

        public bool ContainsItemNamed(string itemName) => Keys.Any(item => item.itemName == itemName);

        public void AddItem(string itemName)
        {
            foreach (var origin in originNames)
            {
                var index = originStory.ListDefinitions[origin].IndexOf(itemName);
                if (index >= 0)
                {
                    this[new InkListItem(origin, itemName)] = index + 1;
                    return;
                }
            }
            throw new InvalidOperationException("No list definition of this list holds an item named " + itemName);
        }

        /// <summary>
        /// The item names in value order, as a story prints a list.
        /// </summary>
        public override string ToString() => string.Join(", ", this.OrderBy(item => item.Value).Select(item => item.Key.itemName));
    }
}

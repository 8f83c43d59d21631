/*
 * Records pairs linking a Revit element to an element inserted for it, adding pairs and removing
 * them by the inserted element's UniqueId.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlroVel.ElementExtentions.StorageClasses
{
    public class InsertedElementData
    {
        public List<InsertedElementDataItem> Items;
        #region Methods
        public InsertedElementData()
        {
            Items = new List<InsertedElementDataItem>();
        }
        public InsertedElementDataItem AddItem(Element RelatedElement, Element InsertedElement)
        {
            InsertedElementDataItem item = new InsertedElementDataItem();
            item.RelatedElement=RelatedElement;
            item.InsertedElement = InsertedElement;
            AddItem(item);
            return item;
        }
        /// <summary>
        /// Items is a public field that may be null, so it is recreated before adding.
        /// </summary>
        public void AddItem(InsertedElementDataItem item)
        {
            if (Items == null)
            {
                Items = new List<InsertedElementDataItem>();
            }
            Items.Add(item);
        }
        public void Delete(Element Inserted)
        {
            if(Items!=null)
            foreach(InsertedElementDataItem item in Items)
            {
                // Comparing UniqueId matches separate Element objects that stand for the same
                // element.
                if(item.InsertedElement.UniqueId == Inserted.UniqueId)
                {
                    Items.Remove(item);
                    // Only the first match is removed, and leaving right after Remove avoids
                    // enumerating a changed list.
                    break;
                }
            }


        }
        #endregion
    }
}

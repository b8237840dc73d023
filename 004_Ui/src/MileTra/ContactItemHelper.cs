/*
 * Gathers a contact's telephone fields into an ordered list of label and number pairs that a
 * dialog can show by index. The constructor runs addContact once. After that the list is only
 * read, through getItemCount, getNumber and getLabel, which all use the same index. Labels come
 * from Language by one key per field, so they follow the resource strings rather than the property
 * names. A null contact yields an empty list.
 */
namespace MileTra
{
    using Outlook = Microsoft.Office.Interop.Outlook;
    using System.Collections;

    class ContactItemHelper
    {
        /// <summary>
        /// Holds Item objects in the order addContact found them, so an index means the same entry
        /// for both number and label.
        /// </summary>
        private ArrayList myItemCache = null;

        public ContactItemHelper(Outlook.ContactItem contact)
        {
            this.myItemCache = new ArrayList();

            // Without a contact the cache stays empty and getItemCount returns 0.
            if (contact != null)
            {
                this.addContact(contact);
            }
        }

        /// <summary>
        /// Get a count of items in the cache.
        /// </summary>
        public int getItemCount()
        {
            return this.myItemCache.Count;
        }

        /// <summary>
        /// Get number from cache by index.
        /// </summary>
        public string getNumber(int index)
        {
            // An index at or beyond the count returns an empty string instead of throwing, so
            // index 2 on a list of two items gives "".
            if (this.myItemCache.Count > index)
            {
                return ((Item)this.myItemCache[index]).myNumber;
            }
            return "";
        }

        /// <summary>
        /// Get the user interface label from cache by index.
        /// </summary>
        public string getLabel(int index)
        {
            // Uses the same bounds rule as getNumber: past the end, the label is an empty string.
            if (this.myItemCache.Count > index)
            {
                return ((Item)this.myItemCache[index]).myLabel;
            }
            return "";
        }

        /// <summary>
        /// Checks sixteen telephone properties in a fixed order and adds each one that is not null.
        /// The check order sets the list order: a contact with only business and mobile numbers
        /// gets the business number at index 0 and the mobile number at index 1. Only null is
        /// skipped, so any other value, including an empty string, becomes an entry.
        /// </summary>
        private void addContact(Outlook.ContactItem contact)
        {
            if (contact.AssistantTelephoneNumber != null)
            {
                // Each label is fetched from the resource strings when the item is added, so it
                // uses the UI culture active at that moment.
                this.addItem(Language.getInstance().getString("Addin.Contact.AssistantTelephoneNumber"), contact.AssistantTelephoneNumber);
            }

            if (contact.BusinessTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.BusinessTelephoneNumber"), contact.BusinessTelephoneNumber);
            }

            if (contact.Business2TelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.Business2TelephoneNumber"), contact.Business2TelephoneNumber);
            }
                        
            if (contact.CallbackTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.CallbackTelephoneNumber"), contact.CallbackTelephoneNumber);
            }

            if (contact.CarTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.CarTelephoneNumber"), contact.CarTelephoneNumber);
            }

            if (contact.CompanyMainTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.CompanyMainTelephoneNumber"), contact.CompanyMainTelephoneNumber);
            }

            if (contact.HomeTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.HomeTelephoneNumber"), contact.HomeTelephoneNumber);
            }

            if (contact.Home2TelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.Home2TelephoneNumber"), contact.Home2TelephoneNumber);
            }

            if (contact.ISDNNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.ISDNNumber"), contact.ISDNNumber);
            }

            if (contact.MobileTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.MobileTelephoneNumber"), contact.MobileTelephoneNumber);
            }

            if (contact.OtherTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.OtherTelephoneNumber"), contact.OtherTelephoneNumber);
            }

            if (contact.PagerNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.PagerNumber"), contact.PagerNumber);
            }

            // The primary number is listed alongside the others, so a number that also fills
            // another field appears twice.
            if (contact.PrimaryTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.PrimaryTelephoneNumber"), contact.PrimaryTelephoneNumber);
            }
            
            if (contact.RadioTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.RadioTelephoneNumber"), contact.RadioTelephoneNumber);
            }
            
            if (contact.TelexNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.TelexNumber"), contact.TelexNumber);
            }

            if (contact.TTYTDDTelephoneNumber != null)
            {
                this.addItem(Language.getInstance().getString("Addin.Contact.TTYTDDTelephoneNumber"), contact.TTYTDDTelephoneNumber);
            }
        }

        /// <summary>
        /// A trace combines short names with outlook contact entries.
        /// This method add a new entry containing the label used in the user interface and the phone number.
        /// </summary>
        private void addItem(string label, string number)
        {
            // Entries are only appended, never replaced or sorted.
            Item item = new Item(label, number);
            this.myItemCache.Add(item);
        }

        /// <summary>
        /// A small class to store a short name used in the user interface together with a phone number.
        /// </summary>
        public class Item
        {
            /// <summary>
            /// These are public fields with no checks; the helper reads them directly after casting
            /// the untyped ArrayList entry.
            /// </summary>
            public string myLabel;
            public string myNumber;

            public Item(string label, string number)
            {
                this.myLabel = label;
                this.myNumber = number;
            }
        }
    }
}

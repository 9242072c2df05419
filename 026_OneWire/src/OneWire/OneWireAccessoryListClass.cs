using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OneWire
{
    /// <summary>
    /// An entry of the Accessory list
    /// </summary>
    public struct AccessoryListItem
    {
        public string EnglishName;
        public string UniqueID;
    }

    /// <summary>
    /// Keeps the allowed accessories in file order; lookups return the first entry that matches, so
    /// a duplicate name or ID later in the list is never found.
    /// </summary>
    internal class cOneWireXMLList
    {
        private List<AccessoryListItem> OneWireList = new List<AccessoryListItem>();
        private XmlReader AccessoryList;
        public string LastError = "";

        /// <summary>
        /// Matches the information passed by the Accessory Information File until the specific Accessory is found
        /// </summary>
        private bool MatchID(AccessoryListItem MItem)
        {
            if (MItem.UniqueID == LocMatchString)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Matches the information passed by the Accessory Information File until the specific Accessory is found
        /// </summary>
        private bool MatchName(AccessoryListItem MItem)
        {
            if (MItem.EnglishName == LocMatchString)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns an index value for a matching specific item on the list based on specified Unique ID
        /// </summary>
        public int GetIndexForUniqueID(string ID)
        {
            // then ask list for matching index value

            LocMatchString = ID;
            // FindIndex gives -1 when no entry has this Unique ID.
            var Index = OneWireList.FindIndex(MatchID);

            return Index;
        }

        /// <summary>
        /// Shared by MatchID and MatchName as the value to compare against, so it must be set just
        /// before each Find or FindIndex call.
        /// </summary>
        private string LocMatchString;

        /// <summary>
        /// Returns an Unique ID for a matching specific item on the Accessory list based on specified English Name string
        /// </summary>
        public string GetUniqueIDForEnglishName(string Name)
        {
            LocMatchString = Name;
            // AccessoryListItem is a struct, so when nothing matches Find returns a default item
            // and the result is null rather than an exception.
            AccessoryListItem FoundItem = OneWireList.Find(MatchName);
            return FoundItem.UniqueID;
        }

        /// <summary>
        /// Returns an English Name field for a matching specific item on the list based on specified Unique ID
        /// </summary>
        public string GetEnglishNameForUniqueID(string Name)
        {
            LocMatchString = Name;
            // When no entry matches, the default item is returned and the English Name is null.
            AccessoryListItem FoundItem = OneWireList.Find(MatchID);
            return FoundItem.EnglishName;
        }

        /// <summary>
        /// Adds a new entry at the end of the list
        /// </summary>
        public void Add(AccessoryListItem AccListItem)
        {
            OneWireList.Add(AccListItem);
        }

        /// <summary>
        /// Adds a new entry at the end of the list
        /// </summary>
        public void Add(string EnglishName, string UniqueID)
        {
            AccessoryListItem ALItem;

            ALItem.EnglishName = EnglishName;
            ALItem.UniqueID = UniqueID;
            OneWireList.Add(ALItem);
        }

        /// <summary>
        /// Adds the English Name Field for each item on the Accessory List to a specified ComboBox
        /// </summary>
        /// <param name="Box"></param>
        public void AssignListEnglishNameToComboBox(ComboBox Box)
        {
            // Adds names in list order, so a ComboBox index lines up with a list index only if the
            // box was empty before this call.
            foreach (AccessoryListItem ALItem in OneWireList)
            {
                Box.Items.Add(ALItem.EnglishName);
            }
        }

        /// <summary>
        /// Restricts the list to only Accessories with allowed Component Types
        /// </summary>
        /// <param name="MatchType"></param>
        /// <returns></returns>
        public bool IsAllowedComponentType(string MatchType)
        {
            // simple case of scanning an Array/List of strings

            string TestStr;

            // The comparison is exact and case sensitive, so "detector" would not match
            // "Detector".
            foreach (string TestStr_loopVariable in ValidComponentTypes)
            {
                TestStr = TestStr_loopVariable;
                if (TestStr == MatchType)
                    return true;
            }

            return false;  // falls through to here if no match found
        }

        public string[] ValidComponentTypes = new[] { "Detector", "SampleCompartmentAccessory" };
        
        /// <summary>
        /// Method to read a specific Accessory Information File
        /// </summary>
        /// <param name="Filename"></param>
        /// <returns></returns>
        public bool GetAccessoryXMLFile(string Filename)
        {
            AccessoryListItem ALlocItem = default(AccessoryListItem);
            bool FoundOneItem = false;
            var ComponentTypeString = "";
            XmlReaderSettings xmlSettings;

            if (File.Exists(Filename))
            {
                xmlSettings = new XmlReaderSettings();
                // Fragment conformance lets the file hold more than one top-level element without
                // the reader throwing.
                xmlSettings.ConformanceLevel = ConformanceLevel.Fragment;
                xmlSettings.IgnoreWhitespace = true;
                xmlSettings.IgnoreComments = true;
                AccessoryList = XmlReader.Create(Filename, xmlSettings);

                // Each Accessory element is expected to hold UniqueId, ComponentType and
                // EnglishName in that order, the order the accessory catalogue writes them,
                // because ReadToFollowing only moves forward.
                while (AccessoryList.Read())
                {
                    // keep going until we get to a node containing 'Accessory'
                    if (AccessoryList.IsStartElement("Accessory"))
                    {
                        // if first item captured is the parent node - ignore that one, go past it

                        if (!AccessoryList.IsEmptyElement)
                        {
                            // If a child element is missing, ReadToFollowing passes into the
                            // elements that come later, possibly into the next Accessory, and the
                            // fields that follow read from there.
                            AccessoryList.ReadToFollowing("UniqueId");
                            ALlocItem.UniqueID = AccessoryList.ReadString();
                            Console.Write("Unique ID = " + ALlocItem.UniqueID);

                            AccessoryList.ReadToFollowing("ComponentType");
                            ComponentTypeString = AccessoryList.ReadString();
                            Console.Write("; Component Type = " + ComponentTypeString);

                            AccessoryList.ReadToFollowing("EnglishName");
                            ALlocItem.EnglishName = AccessoryList.ReadString();
                            Console.Write("; English Name = " + ALlocItem.EnglishName);
                            // Set once any Accessory is read, even when its Component Type is not
                            // allowed, so a true result can still leave the list empty.
                            FoundOneItem = true;

                            // only add to list if matches an allowed Component Type
                            if (IsAllowedComponentType(ComponentTypeString))
                            {
                                Console.WriteLine(": -- Added to List");
                                // ALlocItem is a struct, so Add stores a copy and reusing the
                                // variable for the next Accessory leaves stored entries unchanged.
                                Add(ALlocItem);   // Uses the Add method to add this item
                            }
                            else
                            {
                                Console.WriteLine(": -- Excluded from List");
                            }

                        } // empty Accessory Element

                    } // is Start Element Accessory
                } // reader read loop

                // catches one case - file exists - but no valid nodes were found
                if (!FoundOneItem)
                {
                    LastError = "Could not find any valid items in Accessory Information XML File - exiting.";
                }
            } // exists if
            else
            {
                LastError = "Could not find Accessory Information XML File - exiting.\nRequired File Name = " + Filename;
            }

            // A missing file gives false and sets LastError. The reader is not closed here, so the
            // file stays open through AccessoryList.
            return FoundOneItem;    // quit reading the File when something or nothing was found
        }

    }

}

/*
 * Keeps an in-memory list of accessory records and round-trips it through an XML file with
 * XmlSerializer, by default a file in the resolutions folder. The constructor loads that default
 * file and stays empty if loading fails, while explicit Load and Save calls log the error and
 * rethrow. Id and name lookups scan linearly and return the first match or null. Three comparers
 * let callers reorder the list in place. A test fixture writes two records to a fixed path before
 * each test and reads them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using NUnit.Framework;
using NLog;
using Peltetec.FTIR.ApplicationDirectories;

namespace Peltetec.FTIR.AccessoryRecognition
{
    //Public accessors are here so that this class can be serialized in standard XML
    public class Accessory
    {
        /// <summary>
        /// GetFromId matches on this value, but Add does not stop two records from sharing it.
        /// </summary>
        public uint UniqueId;
        public AccessoryType ComponentType;
        /// <summary>
        /// The empty default means records created in code can be compared by SortAccessoryByName
        /// without a null reference.
        /// </summary>
        public string EnglishName = "";
        public string ComponentSubtype = "";
        public string Speed = "";
        public string Resolution = "";
        public string InvertedIgram = "";
        public int EndWavenumber;
        public int StartWavenumber;
    }

    internal class SortAccessoryByName : IComparer<Accessory>
    {
        public int Compare(Accessory x, Accessory y)
        {
            // Any exception, such as a null record or a null name, makes the pair compare as equal
            // instead of aborting the whole sort.
            try
            {
                return x.EnglishName.CompareTo(y.EnglishName);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }

    internal class SortAccessoryByType : IComparer<Accessory>
    {
        public int Compare(Accessory x, Accessory y)
        {
            try
            {
                // Enum values compare by their underlying int, so the order follows
                // AccessoryType's declaration order, e.g. Aperture (0) before Detector (4).
                return x.ComponentType.CompareTo(y.ComponentType);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }

    internal class SortAccessoryById : IComparer<Accessory>
    {
        public int Compare(Accessory x, Accessory y)
        {
            try
            {
                return x.UniqueId.CompareTo(y.UniqueId);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }

    public class AccessoryList
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private List<Accessory> accessoryList = new List<Accessory>();
        /// <summary>
        /// The path is joined with a backslash separator rather than Path.Combine.
        /// </summary>
        private readonly string defaultFileName = DataDirectories.ResolutionsFolder + @"\AccessoryList.xml";

        public AccessoryList()
        {
            // Exceptions are swallowed because Load has already logged them, and the list keeps
            // its empty initial value.
            try
            {
                Load();   
            }
            catch(Exception)
            {
            }
        }
        public string DefaultFileName
        {
            get
            {
                return defaultFileName;
            }
        }
        public void Load()
        {
            Load(defaultFileName);
        }

        public void Load(string fileName)
        {
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer deser = new XmlSerializer(typeof(List<Accessory>));
                    // The whole list is replaced only after deserialization succeeds, so a failed
                    // load leaves the previous contents in place.
                    accessoryList = ((List<Accessory>)deser.Deserialize(stream));
                }
            }
            catch (Exception e)
            {
                logger.ErrorException("Could not load file -" + fileName, e);
                throw;
            }
        }

        public void Save()
        {
            SaveToFile(defaultFileName);
        }

        public void Save(string fileName)
        {
            SaveToFile(fileName);
        }

        public void SaveToFile(string fileName) //To save it back in the file
        {
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(List<Accessory>));
                // StreamWriter overwrites an existing file, and the writer is closed only on the
                // success path.
                TextWriter writer = new StreamWriter(fileName);
                ser.Serialize(writer, accessoryList);
                writer.Close();
            }
            catch (Exception e)
            {
                logger.ErrorException("Could not save file -" + fileName, e);
                throw;
            }
        }

        public int Count
        {
            get { return accessoryList.Count; }
        }

        public Accessory ItemAt(int i)
        {
            // An index outside 0 to Count-1 makes List throw ArgumentOutOfRangeException.
            return accessoryList[i];
        }

        public Accessory GetFromId(uint id)
        {
            // With duplicate ids the earliest record in the current order wins, so sorting can
            // change which one is returned.
            foreach (Accessory a in accessoryList)
            {
                if (a.UniqueId == id)
                    return a;
            }
            return null;
        }
        public Accessory GetFromName(string name)
        {
            foreach (Accessory a in accessoryList)
            {
                if (a.EnglishName == name)
                    return a;
            }
            return null;
        }

        public void Add(Accessory acc)
        {
            accessoryList.Add(acc);
        }

        public void RemoveAt(int index)
        {
            accessoryList.RemoveAt(index);
        }

        public void SortByName()
        {
            // List.Sort is not stable, so records with equal names may swap their relative order.
            accessoryList.Sort(new SortAccessoryByName());
        }

        public void SortByType()
        {
            accessoryList.Sort(new SortAccessoryByType());
        }

        public void SortById()
        {
            accessoryList.Sort(new SortAccessoryById());
        }



    }

    [TestFixture]
    public class TestAccessoryList
    {
        private readonly string file = "c:\\AccessoryList.xml";

        [SetUp]
        public void Setup()
        {
            // The constructor loads the default file, and this loop empties whatever it read, so
            // only the two records below are saved.
            AccessoryList b = new AccessoryList();
            while (b.Count > 0)
            {
                b.RemoveAt(0);
            }

            Accessory acc = new Accessory();
            acc.EnglishName = "The thing with the thingy";
            acc.UniqueId = 1234;

            Accessory acc2 = new Accessory();
            acc2.EnglishName = "Pike ATR";
            acc2.UniqueId = 5678;

            b.Add(acc);
            b.Add(acc2);

            b.Save(file);
        }

        [Test]
        public void TestRead()
        {
            AccessoryList b = new AccessoryList();
            b.Load(file);

            Assert.AreEqual(2, b.Count);
            // The serializer keeps list order, so the indexes here match the order in which Setup
            // added the records.
            Assert.AreEqual("The thing with the thingy", b.ItemAt(0).EnglishName);
            Assert.AreEqual("Pike ATR", b.ItemAt(1).EnglishName);
        }

        [Test]
        public void TestFind()
        {
            AccessoryList b = new AccessoryList();
            b.Load(file);

            Assert.AreEqual("The thing with the thingy", b.GetFromId(1234).EnglishName);
            Assert.AreEqual("Pike ATR", b.GetFromId(5678).EnglishName);
        }


    }
}

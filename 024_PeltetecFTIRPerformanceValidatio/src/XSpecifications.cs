namespace Peltetec.FTIR.PerformanceValidationTest
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using NLog;

    /// <summary>
    /// Provides access to the XML based specification file.
    /// </summary>
    public class XSpecifications
    {
        private static readonly Logger logger = LogManager.GetLogger("PerformanceValidation");
        /// <summary>
        /// Both fields are static, so every instance and SpecificationFilePath share the file and
        /// model most recently passed to the two-argument constructor. Creating a new instance with
        /// other arguments changes the model that existing instances use for lookups.
        /// </summary>
        private static string _specificationFileName;
        private static string _instrumentName;

        /// <summary>
        /// Intialize the access XML specificaiton file
        /// </summary>
        /// <param name="specificationFileName">A string containing the path to and name of the specification for this execution</param>
        /// <param name="instrumentName">A string containing the instrument model for this execution</param>
        public XSpecifications(string specificationFileName, string instrumentName)
        {
            _instrumentName = instrumentName;
            _specificationFileName = specificationFileName;
            Init();
        }

        /// <summary>
        /// Initialize using the previously set specification file and instrument model
        /// </summary>
        public XSpecifications()
        {
            // Reuses the file and model set by an earlier two-argument constructor. If none has
            // run yet, the file name is null and loading fails.
            Init();
        }

        private XmlDocument _document;

        /// <summary>
        /// Gets the string for the parameter from the specification file
        /// </summary>
        /// <param name="test">Name of the test</param>
        /// <param name="parameter">Name of the parameter</param>
        /// <returns>String value of the value from the XML file</returns>
        public string GetString(string test, string parameter)
        {
            XmlNodeList list = GetNodes(test, parameter);
            // GetNodes never returns an empty list, so the else branch only ever handles
            // duplicates.
            if (list.Count == 1)
            {
                return list[0].InnerText;
            }
            else
            {
                logger.Error("XSpecifications.GetString(): More than one match found for test:" + test + " parameter:" + parameter); 
                throw new ArgumentException("More than one match found for test:" + test + " parameter:" + parameter);
            }
        }

        /// <summary>
        /// Specification file path
        /// </summary>
        public static string SpecificationFilePath
        {
            get
            {
                // Returns the directory of the file last set by any instance, or null when none
                // has been set.
                return System.IO.Path.GetDirectoryName(_specificationFileName);
            }
        }

        /// <summary>
        /// Gets the double precision value for the paramter from the specification file
        /// </summary>
        /// <param name="test">Name of the test</param>
        /// <param name="parameter">Name of the parameter</param>
        /// <returns>Double presision value of the value from the XML file</returns>
        public double GetDouble(string test, string parameter)
        {
            string value = GetString(test, parameter);
            // XmlConvert uses the invariant XML number format, so "1.5" parses and "1,5" throws
            // regardless of the machine's culture.
            return XmlConvert.ToDouble(value);
        }

        /// <summary>
        /// Gets the a string array of values for the paramter from the specification file
        /// </summary>
        /// <param name="test">Name of the test</param>
        /// <param name="parameter">Name of the parameter</param>
        /// <returns>String array of values from the XML file</returns>
        public string[] GetStringArray(string test, string parameter)
        {
            XmlNodeList list = GetNodes(test, parameter);
            string[] values = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                values[i] = list[i].InnerText;
            }
            return values;
        }

        /// <summary>
        /// Gets the a double presescion array of values for the paramter from the specification file
        /// </summary>
        /// <param name="test">Name of the test</param>
        /// <param name="parameter">Name of the parameter</param>
        /// <returns>Double presision array of values from the XML file</returns>
        public double[] GetDoubleArray(string test, string parameter)
        {
            string[] values = GetStringArray(test, parameter);
            double[] doubles = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                doubles[i] = XmlConvert.ToDouble(values[i]);
            }
            return doubles;
        }

        /// <summary>
        /// Common code for the constructors
        /// </summary>
        private void Init()
        {
            _document = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched while
            // loading.
            _document.XmlResolver = null;
            // Throws if the file is missing or is not well-formed XML, so a failed constructor
            // leaves no usable instance.
            _document.Load(_specificationFileName);
        }

        /// <summary>
        /// Form the XPath rule for the test type, parameter and instrument model
        /// </summary>
        /// <param name="instrument">Instrument model</param>
        /// <param name="test">Type of test</param>
        /// <param name="parameter">Parameter</param>
        /// <returns></returns>
        private string getXPath(string instrument, string test, string parameter)
        {
            // The arguments are joined into the XPath without escaping, so each must be a valid
            // step name; parameter may hold several steps, such as "Repeats/Method". The root name
            // must match the file's root element exactly.
            return "/PerformaceValidationSpecifications/" + test + "/" + instrument + "/" + parameter;
        }

        /// <summary>
        /// Gets the node that matches the XPath rule for the test type, parameter and common settings (apply to all instrument models)
        /// </summary>
        /// <param name="test">Type of test</param>
        /// <param name="parameter">Parameter</param>
        /// <returns></returns>
        private XmlNodeList GetDefaultNodes(string test, string parameter)
        {
            string xpath = getXPath("Default", test, parameter);
            return _document.DocumentElement.SelectNodes(xpath);
        }

        /// <summary>
        /// Gets the node that matches the XPath rule for the test type, parameter and instrument model
        /// </summary>
        /// <param name="test">Type of test</param>
        /// <param name="parameter">Parameter</param>
        /// <returns></returns>
        private XmlNodeList GetNonDefaultNodes(string test, string parameter)
        {
            string xpath = getXPath(_instrumentName, test, parameter);
            return _document.DocumentElement.SelectNodes(xpath);
        }

        /// <summary>
        /// Gets the node that matches the XPath rule for the test type and parameter
        /// </summary>
        /// <param name="test">Type of test</param>
        /// <param name="parameter">Parameter</param>
        /// <returns></returns>
        private XmlNodeList GetNodes(string test, string parameter)
        {
            // Model-specific nodes replace the defaults as a whole list rather than merging. If
            // the model lists one value and Default lists three, only the one is returned.
            XmlNodeList nodeList = GetNonDefaultNodes(test, parameter);
            if (nodeList.Count == 0)
            {
                nodeList = GetDefaultNodes(test, parameter);
            }

            // Missing from both sections is an error here, so every public getter except
            // GetMethod(string) and GetRepeats throws when a parameter is absent.
            if (nodeList.Count == 0)
            {
                logger.Error("XSpecifications.GetNodes(): No parameter for test:" + test + " parameter:" + parameter); 
                throw new ArgumentException("No parameter for test:" + test + " parameter:" + parameter);
            }

            return nodeList;
        }

        /// <summary>
        /// Gets the methods that will be repeated for the test from the common settings
        /// </summary>
        /// <param name="test">Type of test</param>
        /// <returns>List of dictionaries of method parameters</returns>
        public List<Dictionary<string, string>> GetRepeats(string test)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            // Only the Default section is read, so model-specific repeats are ignored. A missing
            // Repeats element gives an empty list instead of an exception.
            XmlNodeList nodeList = GetDefaultNodes(test, "Repeats/Method");
            foreach (XmlNode node in nodeList)
            {
                list.Add(GetMethod(node));
            }
            return list;
        }

        /// <summary>
        /// Gets the experiment method commands based on test type and instrument mode;. Default methods overridden by instrument specific methods
        /// </summary>
        /// <param name="test">Experiment type</param>
        /// <returns>Dictionary of method parameters</returns>
        public Dictionary<string, string> GetMethod(string test)
        {
            try
            {
                // Only the first Method node in each section is used. If neither section has one,
                // the result is an empty dictionary.
                XmlNodeList nodeList1 = GetDefaultNodes(test, "Method");

                Dictionary<string, string> dictionary;
                if (nodeList1.Count > 0)
                {
                    dictionary = GetMethod(nodeList1[0]);
                }
                else
                {
                    dictionary = new Dictionary<string, string>();
                }

                XmlNodeList nodeList2 = GetNonDefaultNodes(test, "Method");
                if (nodeList2.Count > 0)
                {
                    // Model values override default values key by key. For example, Default
                    // {Scans=16, Res=4} merged with model {Scans=32} gives {Scans=32, Res=4}.
                    Dictionary<string, string> d2 = GetMethod(nodeList2[0]);
                    // merge the second set of paramters into the dictionary
                    foreach (KeyValuePair<string, string> pair in d2)
                    {
                        if (dictionary.ContainsKey(pair.Key))
                        {
                            dictionary[pair.Key] = pair.Value;
                        }
                        else
                        {
                            dictionary.Add(pair.Key, pair.Value);
                        }
                    }
                }
                return dictionary;
            }
            catch (Exception ex)
            {
                // Any failure, such as a duplicate key, is logged with its cause, and the new
                // exception carries only the message.
                logger.ErrorException("XSpecifications.GetMethod(string test): Cannot load method for test " + test, ex);
                throw new Exception("Cannot load method for test " + test);
            }
        }

        /// <summary>
        /// Gets the experiment parameters given a method node
        /// </summary>
        /// <param name="methodNode">Method node</param>
        /// <returns>Disctionary of parameters</returns>
        private Dictionary<string, string> GetMethod(XmlNode methodNode)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            XmlNodeList nodeList = methodNode.SelectNodes("Parameter");
            foreach (XmlNode node in nodeList)
            {
                // A Parameter without a Key or Value child causes a null dereference here. Keys
                // are case-sensitive.
                string key = node.SelectSingleNode("Key").InnerText;
                string value = node.SelectSingleNode("Value").InnerText;
                // A key repeated within one Method throws from Add.
                dictionary.Add(key, value);
            }
            return dictionary;
        }
    }
}

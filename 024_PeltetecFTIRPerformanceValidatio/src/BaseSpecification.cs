/*
 * Locates the specification XML file and reads values from one node of it. The constructor loads
 * the standard file. Switching FactoryMode reloads either the factory or the standard file and
 * calls SetDefaults so subclasses refresh their fields. Every getter passes the node name to the
 * XSpecifications wrapper.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    using System.Text;
    using System.Reflection;
    using System.IO;
    using System.Windows.Forms;
    using System.Collections.Generic;

    using Peltetec.FTIR.ApplicationDirectories;

    using VerifyUserWrapper;

    public class BaseSpecification
    {
        private bool mFactoryMode = false;

        protected XSpecifications xs;
        public readonly string m_sSpecXmlNodeName = "Needs to be set in subclass constructor";

        public BaseSpecification(string rootNodeName)
        {
            // Runs while mFactoryMode is still false, so construction always loads the standard
            // file; the node name is assigned only after the file is found.
            SetSpecificationFileLocation( GetSpecificationFileName() );
            m_sSpecXmlNodeName = rootNodeName;
        }

        public bool FactoryMode
        {
            get { return mFactoryMode; }

            set
            {
                // Reloading happens only on an actual change, so setting the same mode again does
                // not re-read the file.
                if ( value != mFactoryMode )
                {
                    mFactoryMode = value;

                    SetSpecificationFileLocation( GetSpecificationFileName() );

                    SetDefaults();
                }
            }
        }

        public int DefaultTestTime
        {
            get
            {
                // The stored double is truncated toward zero: 90.9 becomes 90.
                return (int)xs.GetDouble( m_sSpecXmlNodeName, "DefaultTestTime" );
            }
        }

        public string GetSpecificationFileName()
        {
            if (mFactoryMode)
            {
                return "Specifications_Factory.xml";
            }

            return "Specifications.xml";
        }

        public virtual void SetDefaults()
        {
        }

        public double[] GetDoubleArray(string parameter)
        {
            return xs.GetDoubleArray( m_sSpecXmlNodeName, parameter );
        }

        public double GetDouble(string parameter)
        {
            return xs.GetDouble( m_sSpecXmlNodeName, parameter );
        }

        public string GetString(string parameter)
        {
            return xs.GetString( m_sSpecXmlNodeName, parameter );
        }

        public Dictionary<string, string> Method
        {
            get { return xs.GetMethod( m_sSpecXmlNodeName ); }
        }

        public List<Dictionary<string, string>> GetRepeats
        {
            get { return xs.GetRepeats( m_sSpecXmlNodeName ); }
        }

        private void SetSpecificationFileLocation(string xmlName)
        {
            // Search order: the engineering copy under the data validation folder, then the folder
            // below the current directory, then the folder below the executing assembly's
            // location. The first existing file wins and is opened with the current instrument
            // name.
            string fileLocation = RunDirectories.ValidationSpecificationsFolder + "\\" + xmlName;
            string directory = Directory.GetCurrentDirectory() + fileLocation;

            string installationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + fileLocation;

            VerifyUser verifyuser = new VerifyUser();

            string engineeringSpecs = DataDirectories.ValidationFolder + "\\Specifications\\" + xmlName;

            if (File.Exists(engineeringSpecs))
            {
                xs = new XSpecifications(engineeringSpecs, verifyuser.InstrumentName);
            }
            else if (File.Exists(directory))
            {
                xs = new XSpecifications(directory, verifyuser.InstrumentName);
            }
            else if (File.Exists(installationDirectory))
            {
                xs = new XSpecifications(installationDirectory, verifyuser.InstrumentName);
            }
            else
            {
                // When no file is found, the user sees a message listing the two program paths,
                // and the constructor or mode change fails with FileNotFoundException; the message
                // leaves out the engineering path.
                StringBuilder messageText = new StringBuilder();

                messageText.AppendFormat(Properties.Resources.NoSpecificationFile, directory, installationDirectory);
                MessageBox.Show(messageText.ToString(), Properties.Resources.NoSpecificationFileCaption);

                throw new FileNotFoundException("Neither " + directory + " nor " + installationDirectory + " exist.");
            }
        }
    }
}

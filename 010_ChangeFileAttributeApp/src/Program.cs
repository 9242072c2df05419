/*
 * Clears the read-only flag on each command-line path that names an existing file, keeping its
 * other attributes; missing paths and directories are skipped, and a failure on one file shows a
 * message box before moving on to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace ChangeFileAttributeApp
{
    class Program
    {
        static void Main(string[] args)
        {
            string[] FileName = ParseFileName(args);

            foreach (string file in FileName)
            {
                if (File.Exists(file))
                {
                    try
                    {
                        FileAttributes attributes = File.GetAttributes(file);
                        //Check if read-only and remove attribute
                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            attributes = RemoveAttribute(attributes, FileAttributes.ReadOnly);
                            File.SetAttributes(file, attributes);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("System cannot change this file attribute: " + file + " :" + ex.Message);
                    }
                }
            }

        }

        //Remove the given attributes
        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // ANDing with the complement clears only the given bits, so ReadOnly | Archive with
            // ReadOnly removed leaves Archive.
            return attributes & ~attributesToRemove;
        }

        private static string[] ParseFileName(string[] args)
        {
            List<string> newArgs = new List<string>();

            if (args.Count() > 0)
            {
                foreach (string file in args)
                {
                    newArgs.Add(file);
                }
            }

            // Returns a copy of the arguments in their order; with no arguments the array is empty
            // and Main does nothing.
            return newArgs.ToArray();
        }


    }
}

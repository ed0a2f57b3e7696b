/*
 * Keeps one folder of reporting-tree files usable. The constructor stores the folder path and
 * creates the folder if it is missing. The listing and deleting methods then work on the .tre
 * files inside that same folder, so each manager is tied to the path it was built with.
 */
using System;
using System.IO;
using Evdavia.NET.ReportTreeInterfaces;

namespace Evdavia.NET.ReportTreeInterfaces
{
    //INT-2402 class to support Reporting trees in the XLBI model
    public class ReportTreeManager
    {
        private string _treePath = "";

        public ReportTreeManager(string treePath)
        {
            _treePath = treePath;
            // Runs during construction so that listing and deleting can assume the folder exists.
            // An error from either the existence check or the create is rethrown with the folder
            // path added to the message.
            PrepareAndAssert();
        }

        private void PrepareAndAssert()
        {
            bool bDirExists = false;
            try
            {
                bDirExists = System.IO.Directory.Exists(_treePath);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("An error occurred trying to locate the Reporting Trees folder [{0}]. The error was: {1}",  _treePath, e.Message));
            }
            try
            {
                if (!bDirExists)
                {
                    System.IO.Directory.CreateDirectory(_treePath);
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("An error occurred trying to create the Reporting Trees folder [{0}]. The error was: {1}",  _treePath, e.Message));
            }

        }

        public string[] TreeList()
        {
            return System.IO.Directory.GetFiles(_treePath, "*.tre");
        }


        public void DeleteTree(string Name)
        {
            string strFileName = "";
            string strMask = "";
            int iLen = 0;

            // A .tre suffix is compared without case and is added unless the name is longer than
            // four characters and already ends in it. For example, "Sales" becomes "Sales.tre",
            // "Sales.TRE" stays as it is, and ".tre" alone becomes ".tre.tre".
            iLen = Name.Length;
            if (iLen > 4)
            {
                strMask = Name.Substring(Name.Length - 4);
                if (strMask.ToLower() != ".tre")
                {
                    Name = Name + ".tre";
                }
            }
            else
            {
                Name = Name + ".tre";
            }

            strFileName = Path.Combine(_treePath, Name);

            // A name with no matching file throws instead of returning quietly.
            if (File.Exists(strFileName))
            {
                File.Delete(strFileName);
            }
            else
            {
                throw new Exception("The file " + strFileName + " does not exist");
            }
        }
    }

}

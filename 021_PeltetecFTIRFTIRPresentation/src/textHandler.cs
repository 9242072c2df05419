/*
 * Builds the method editor's HTML summary page and tracks which of its sections are expanded.
 * FormatSummaryPageText turns a page's title and entries into collapsible HTML.
 * ExpandSummaryBodyText places the joined sections into a template read at construction, and
 * SetBrowser1Text shows the result. InitSummaryWebBrowser hooks navigation so that clicks on
 * marked links switch editor pages or flip a stored expand flag instead of leaving the page.
 * Expand flags are kept in a PersistanceData_CharMatrix, one character per section, which Load and
 * Save keep in the registry. Load must run before any formatting, since the rows do not exist
 * until then.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Peltetec.FTIRPresentation;
using Peltetec.FTIRPresentation.CommonLib;

namespace Peltetec.FTIR.FTIRPresentation
{
   #region =============== Summary_text ====================
   //-------------------------------------------------------------------------------------
   /// <summary>
   /// This class generates HTML text of what user enters on summary page.
   /// </summary>
   public class SummaryText
   {
      //---------------------------------------------------------------------------------
      //                            public members
      //---------------------------------------------------------------------------------
      public static readonly string CRLF = System.Environment.NewLine;
      
      //---------------------------------------------------------------------------------
      //                            private members
      //---------------------------------------------------------------------------------
      #region private members

      private const string xxxContract = "xxxContract";
      /// <summary>
      /// These markers in link URLs tell webBrowser1_Navigating what a click means; the digits
      /// after a marker give the page or section id.
      /// </summary>
      private const string xxxExpand = "xxxExpand";
      public const string xxxPage = "xxxPage";
      private enum UrlType { Link, Expand, Contract } ;

      /// <summary>
      /// One row per editor page, 100 characters per row. Character 0 holds the page's own expand
      /// flag and character n the flag of its nth sub-section; the default '1' means sections start
      /// expanded.
      /// </summary>
      private readonly PersistanceData_CharMatrix mhtmlExpanded = 
          new PersistanceData_CharMatrix(MEGlobalConstants.PAGEID_MAX, 100, "htmlExpanded", '1');

      private readonly string templateFile = MEGlobalConstants._HtmlDir + "\\Summary.Template";
      private readonly string mtemplate = "";
      
      private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("MethodEditor");

      #endregion
      //---------------------------------------------------------------------------------
      //                            method definitions
      //---------------------------------------------------------------------------------

      public SummaryText()
      {
          if (!File.Exists(templateFile))
          {
              // A missing template stops construction, so the template text is empty only when the
              // file itself is empty.
              throw new FileNotFoundException(templateFile + "\r\n Please reinstall software.");
          }
          else
          {
              mtemplate = File.ReadAllText(templateFile);
          }
      }

      //------------------------------------------------------------------
      //                         Load
      //------------------------------------------------------------------
      public void Load()
      {
          mhtmlExpanded.Load();
      }

      //------------------------------------------------------------------
      //                      Save
      //------------------------------------------------------------------
      public void Save()
      {
          mhtmlExpanded.Save();
      }

      //------------------------------------------------------------------
      //                      FormatSummaryPageText
      //------------------------------------------------------------------
      public string FormatSummaryPageText(int pageID, string title, params string[] list)
      {
          string s, htmlText, plusMinusImage, imageStyle, imageID, variableStyle, urlLink;
          string htmlIndent;
          int listcount;
          string pageIDstr = pageID.ToString();

          string hoverText = "Title=\"Click to go to " + title + " edit page\"";

          plusMinusImage = MEGlobalConstants._HtmlDir + "\\Expand-plus.gif";
          variableStyle = " style=\"display:none;\"";

          // set URL text
          urlLink = xxxPage + pageIDstr;

          // '1' marks an expanded section, which gets the minus image and no hidden style.
          if (mhtmlExpanded[pageID, 0] == '1')
          {
              plusMinusImage = MEGlobalConstants._HtmlDir + "\\Expand-minus.gif";
              variableStyle = "";
          }

          // set onclick for node
          imageID = string.Format("onclick=\"javascript:hideshow2(sectionNo{0}, 'ImageNo{0}', '{0}');\"",
              pageIDstr);

          htmlText = string.Format("<h2><img style=\"cursor: hand;\" name=\"ImageNo{0}\" src=\"{1}\" {2}></img>", 
              pageIDstr, plusMinusImage, imageID) + CRLF;
          htmlText += string.Format("<a class=\"HeaderLink\" {0} href='{1}'>{2}</a></h2>", 
              hoverText, urlLink, title) + CRLF;

          htmlText += string.Format("<div class=\"SummaryIndent1\" ID=\"sectionNo{0}\"{1}>", 
              pageIDstr, variableStyle) + CRLF;

          listcount = 0;
          for (int items = 0; items < list.Length; items++)
          {
              s = list[items];
              // Entries starting with '=' open a second-level section titled by the rest of the
              // entry; all others, empty ones included, become table rows. The empty check keeps
              // s[0] from throwing.
              if (s != "" && s[0] == '=')
              {
                  listcount++;  //2nd level list count
                  imageStyle = " style=\"display:none;\"";
                  // Sub-section ids encode page and position: the second '=' entry of page 2 gets
                  // 1000 * 3 + 2 = 3002, which the navigation handler decodes back to page 2, flag
                  // 2.
                  int pagestr = 1000 * (pageID + 1) + listcount;
                  string subpageIDstr = pagestr.ToString();

                  imageID =
                      string.Format("onclick=\"javascript:hideshow2(sectionNo{0}, 'ImageNo{0}', '{0}');\"",
                          subpageIDstr);

                  plusMinusImage = MEGlobalConstants._HtmlDir + "\\Expand-plus.gif";
                  variableStyle = " style=\"display:none;\"";


                  if (mhtmlExpanded[pageID, listcount] == '1')
                  {
                      plusMinusImage = MEGlobalConstants._HtmlDir + "\\Expand-minus.gif";
                      variableStyle = "";
                  }

                  // Closes the previous block's table before a new section opens; before the first
                  // entry nothing is open.
                  if (items > 0)
                  {
                      htmlText += "</table></div></a>" + CRLF;
                  }
                  htmlText += string.Format(
                      "<h3><img style=\"cursor: hand;\" name=\"ImageNo{0}\" src=\"{1}\" {2}></img>",
                      subpageIDstr, plusMinusImage, imageID) + CRLF;

                  htmlText += string.Format("{0}</h3>" + CRLF, s.Substring(1));

                  // add 2nd level html
                  htmlText += string.Format("<a class=\"HoverTextBlock\" href=\"\" {0}>", hoverText);

                  htmlText += string.Format(
                      "<div class=\"SummaryIndent2\" ID=\"sectionNo{0}\"{1} onclick=\"javascript:GotoPage('{2}')\">",
                      subpageIDstr, variableStyle, urlLink) + CRLF;

                  htmlText += "<table border='0' width='90%' cellspacing='0'>" + CRLF;
              }
              else
              {
                  //add beginning of 3rd lvl html
                  if (listcount == 0 && items == 0)
                  {
                      // Rows before any '=' entry share one third-level block, which is opened
                      // only when the very first entry is a row.
                      htmlText += string.Format("<a class=\"HoverTextBlock\" href=\"\" {0}>", hoverText);

                      htmlText += string.Format("<div class=\"SummaryIndent3\"  onclick=\"javascript:GotoPage('{0}')\">",
                          urlLink);

                      htmlText += "<table border='0' width='90%' cellspacing='0'>" + CRLF;
                  }
                  htmlText += SplitOutTableRows(s);
              }
          }
          //end the HTML section
          htmlText += "</table></div></a>" + CRLF;

          // The last open table was closed just above; this closes the page's outer section div.
          htmlText += "</div>" + CRLF + CRLF;

          return htmlText;
      }

      //------------------------------------------------------------------
      //                       ExpandSummaryBodyText
      //------------------------------------------------------------------
      public string ExpandSummaryBodyText(string bodyText)
      {
          // Fills the stylesheet, image and body placeholders; the image paths are given with
          // forward slashes.
          string text = mtemplate;
          if (mtemplate != "")
          {
              text = text.Replace("%vortex.css%", MEGlobalConstants._HtmlDir + "\\FTIR.css");
              text = text.Replace("%ImgMinus%",
                  MEGlobalConstants._HtmlDir.Replace('\\', '/') + "/Expand-minus.gif");
              text = text.Replace("%ImgPlus%",
                  MEGlobalConstants._HtmlDir.Replace('\\', '/') + "/Expand-plus.gif");
              text = text.Replace("%body%", bodyText);
          }
          else
          {
              // With an empty template, the result is the blank-page address text rather than
              // HTML.
              text = "about:blank";
          }
          return text;
      }

      //----------------------------------------------------------------
      //                   SetBrowser1Text
      //----------------------------------------------------------------
      public void SetBrowser1Text(System.Windows.Forms.WebBrowser webBrowser1, string htmlCode)
      {
          // The page is shown first, so a failure writing the copy below does not affect what is
          // displayed.
          webBrowser1.DocumentText = htmlCode;

          // write the text to a local file
          try
          {
              string fileName = Path.GetTempPath() + "\\summary.xml";
              // File.Delete does not throw for a missing file, so a failure here comes from a
              // locked file or denied access. It is logged and ignored.
              File.Delete(fileName);
              using (System.IO.StreamWriter file = new System.IO.StreamWriter(fileName))
              {
                  file.Write(htmlCode);
              }
          }
          catch (Exception ex)
          {
              logger.ErrorException("SummaryText.SetBrowser1Text(): summary.xml file cpuld not be deleted. Remove file locks please.", ex);
          }
      }

      //----------------------------------------------------------------
      //                   InitSummaryWebBrowser
      //----------------------------------------------------------------
      public void InitSummaryWebBrowser(System.Windows.Forms.WebBrowser webBrowser1)
      {
          // The context menu is on and script errors are shown only when debug mode was set at
          // startup.
          webBrowser1.IsWebBrowserContextMenuEnabled = MEGlobalConstants._DebugMode;
          webBrowser1.ScriptErrorsSuppressed = !MEGlobalConstants._DebugMode;

          // Each call adds another handler, so this runs once per browser.
          webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);

      }

      //----------------------------------------------------------------
      //                   webBrowser1_Navigating
      //----------------------------------------------------------------
      void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
      {
          // handle URL click
          string url = e.Url.ToString();
          UrlType linktype;
          string[] linkStrArr = new string[1];

          // get the page name clicked
          if (url.Contains(xxxPage))
          {
              linkStrArr[0] = xxxPage;
              linktype = UrlType.Link;
          }
          else if (url.Contains(xxxExpand))
          {
              linkStrArr[0] = xxxExpand;
              linktype = UrlType.Expand;
          }
          else
          {
              linkStrArr[0] = xxxContract;
              linktype = UrlType.Contract;
          }

          // "...xxxPage2" split on "xxxPage" gives two parts, and the second part, "2", is the id.
          string[] pagestr = url.Split(linkStrArr, StringSplitOptions.None);
          // A URL without a marker, such as the blank page that DocumentText loads first, is
          // left to navigate.
          if (pagestr.Length < 2)
          {
              return;
          }
          // Throws if the marker has no number after it; any URL without
          // xxxPage or xxxExpand is treated as a contract link.
          int nodeId = int.Parse(pagestr[1]);
          int subnodeId;

          switch (linktype)
          {
              case UrlType.Link:
                  // Ids at or above PAGEID_MAX are sub-sections and do not switch pages.
                  if (nodeId < MEGlobalConstants.PAGEID_MAX)
                  {
                      MethodEditorPresenter._MethodEditorPresenter.ChangeSelectedPage(nodeId);
                  }
                  break;

              case UrlType.Expand:
              case UrlType.Contract:
                  // Node is a child node
                  subnodeId = 0;
                  // Decoded as built in FormatSummaryPageText: 3002 gives flag 2 of page 3002 /
                  // 1000 - 1 = 2. Page ids below PAGEID_MAX use flag 0, the page's own.
                  if (nodeId >= MEGlobalConstants.PAGEID_MAX)
                  {
                      // child node
                      subnodeId = nodeId % 1000;
                      nodeId = (nodeId / 1000) - 1;
                  }

                  if (linktype == UrlType.Contract)
                  {
                      // The matrix setter ignores indices outside its rows.
                      mhtmlExpanded[nodeId, subnodeId] = '0';
                  }
                  else if (linktype == UrlType.Expand)
                  {
                      mhtmlExpanded[nodeId, subnodeId] = '1';
                  }

                  break;
          }

          // Every marked link cancels navigation, so the summary stays loaded; the page is not
          // rebuilt here.
          e.Cancel = true;
      }


      //----------------------------------------------------------------
      //                   SplitOutTableRows
      //----------------------------------------------------------------
      private static string SplitOutTableRows(string sText)
      {
          // Add a tag after the '|' so the width is correct on IE7 @1024x768 resolution
          string[] sEOLs = {CRLF};
          // Cells are split on '|', so no '|' remains in the content and the later replace only
          // touches the width markers in the format strings.
          string[] sList = sText.Split('|');
          string[] sSublist;
          string sReturn;

          for (int nIdx = 0; nIdx < sList.Length; nIdx++)
          {
              // Empty cells get a non-breaking space so they still render.
              if (sList[nIdx] == "")
                  sList[nIdx] = "&nbsp;";
              // Each cell keeps at most four lines, joined with line breaks; a fifth line becomes
              // " ..." and the rest are dropped. "a", "b", "c", "d", "e", "f" on separate lines
              // shows a to d, then " ...".
              sSublist = sList[nIdx].Split(sEOLs, StringSplitOptions.None);
              sList[nIdx] = "";
              for (int nIdx2 = 0; nIdx2 < sSublist.Length; nIdx2++)
              {
                  if (nIdx2 == 0)
                      sList[nIdx] = sList[nIdx] + sSublist[nIdx2] + CRLF;
                  else if (nIdx2 < 4)
                      sList[nIdx] = sList[nIdx] + "<br />" + sSublist[nIdx2] + CRLF;
                  else
                   {
                      sList[nIdx] = sList[nIdx] + " ..." + CRLF;
                      break;
                   }
              }
          }
          // One to four cells make a row, and the first of several cells is top-aligned with a
          // fixed width. Five or more cells give a single blank row.
          if (sList.Length == 1)
              sReturn = string.Format("<tr><td>{0}</td></tr>", sList[0]);
          else if (sList.Length == 2)
              sReturn = string.Format("<tr><td valign='top'|>{0}</td><td>{1}</td></tr>", sList[0], sList[1]);
          else if (sList.Length == 3)
              sReturn = string.Format("<tr><td valign='top'|>{0}</td><td>{1}</td><td>{2}</td></tr>", sList[0], sList[1], sList[2]);
          else if (sList.Length == 4)
              sReturn = string.Format("<tr><td valign='top'|>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>", sList[0], sList[1], sList[2], sList[3]);
          else
              sReturn = "<tr><td>&nbsp;</td></tr>";
          // set width if other than IE7, Set percentage here
          sReturn = sReturn.Replace("|", " width=\"189\"") + CRLF;
          return (sReturn);
      }

   } // public class SummaryText
   #endregion

   /// <summary>
   /// Keeps a fixed number of fixed-length character rows, returns a default character for anything
   /// outside them, and stores each row as a registry string.
   /// </summary>
   public class PersistanceData_CharMatrix
   {
       private readonly int _strLen;
       private readonly string[] dataStr;
       private readonly char _defaultChar;
       private readonly string _regStorageKey;

       public PersistanceData_CharMatrix(int arraySize, int strLen, string regStorageKey,
                                         char defaultChar)
       {
           _regStorageKey = regStorageKey;
           _strLen = strLen;
           _defaultChar = defaultChar;
           dataStr = new String[arraySize];
       }

       /// <summary>
       /// Reading outside the rows or past a row's end returns the default character, and writing
       /// there is ignored. Rows are null until Load runs, so Load comes first.
       /// </summary>
       public char this[int idx, int chrIdx]
       {
           get
           {
               if (idx < dataStr.Length &&
                   chrIdx < dataStr[idx].Length)
               {
                   return dataStr[idx][chrIdx];
               }
               else
                   return _defaultChar;
           }
           set
           {
               if (idx < dataStr.Length && chrIdx < dataStr[idx].Length &&
                   idx < dataStr.Length && chrIdx < dataStr[idx].Length)
               {
                   // Strings are immutable, so the row is rebuilt with the one character changed.
                   char[] chArr = dataStr[idx].ToCharArray();
                   chArr[chrIdx] = value;
                   dataStr[idx] = new string(chArr);
               }
           }
       }

       public void Load()
       {
           for (int row = 0; row < dataStr.Length; row++)
           {
               // Each row is read under the key plus its index, such as htmlExpanded3, with ""
               // passed as the default value.
               dataStr[row] = MEGlobalConstants._persistDataToRegistry.ReadStr(_regStorageKey + row, "");
               // Short rows are padded with the default character; PadRight leaves longer rows as
               // they are.
               if (dataStr[row].Length != _strLen)
               {
                   dataStr[row] = dataStr[row].PadRight(_strLen, _defaultChar);
               }
           }
       }

       public void Save()
       {
           for (int rowIdx = 0; rowIdx < dataStr.Length; rowIdx++)
           {
               // Writes every row back under the same key it was read from.
               MEGlobalConstants._persistDataToRegistry.WriteStr(_regStorageKey + rowIdx, dataStr[rowIdx]);
           }
       }
   }
   
}

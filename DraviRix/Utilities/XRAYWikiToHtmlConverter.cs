/*
 * Turns Xray wiki-style text into HTML. The input is HTML-encoded first and then split into blocks
 * at blank lines. A block containing a pipe becomes a bordered table. In any other block, lines
 * starting with # become one-item lists and *text* becomes bold. Inside a table block, a row with
 * a '[' is rendered as a link line and a row without a pipe as a plain line; both land before that
 * block's table. Link targets pass through SafeLinkTarget.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DraviRix.Generic;

namespace DraviRix.Utilities
{
    public class XRAYWikiToHtmlConverter
    {

       public static string ConvertToHtmlTable(string xrayText) {
            // HtmlEncode leaves |, [, ], * and # as they are, so the wiki markers survive
            // encoding. A block boundary is two newlines with only whitespace between them.
            string[] blocks = Regex.Split(WebUtility.HtmlEncode(xrayText), @"\n\s*\n");
                
            StringBuilder stringBuilder = new StringBuilder();

            foreach (string block in blocks)
            {         
                // A single pipe anywhere in the block makes the whole block a table block.
                if (block.IndexOf("|") != -1 )//contatins one table
                {
                    string[] rows = block.Split('\n');
                    StringBuilder html = new StringBuilder("<table style=\"border-collapse: collapse;\">");

                    // loop over rows
                    foreach (string row in rows)
                    {
                        if (row.IndexOf("|") != -1 && row.IndexOf("[")== -1)
                        {
        
                            // Leading, trailing and doubled pipes produce empty strings, which are
                            // skipped below. For example, "||Name||Value||" yields exactly two
                            // cells, Name and Value.
                            string[] cells = row.Trim().Split('|');


                            html.Append("<tr>");

                            foreach (string cell in cells)

                            {
                                if (cell != "")
                                {
                                    string cellContent = cell.Trim();

                            
                                    // Any untrimmed row whose first character is a pipe gets th
                                    // cells, whether it starts with "||" or "|". Rows with leading
                                    // spaces or no leading pipe get td.
                                    string cellType = row.StartsWith("|")? "th" : "td";

                                    // Cell text is not encoded again, because the whole input was
                                    // encoded at the start.
                                    html.AppendFormat("<{0} style=\"border: 1px solid black; padding: 5px; font-weight: normal;\">{1}</{0}>", cellType, cellContent);
                                }
                            }
                            html.Append("</tr>");
                        }
                        else if (row.IndexOf("|") != -1 && row.IndexOf("[")  != -1)
                        {
                            // Only the first link in the row is handled, and text after its
                            // closing bracket is dropped. For example, "See [spec|target] now"
                            // gives "See <a href=\"target\">spec</a>".
                            string[] partsAroundLink = row.Trim().Split('[');
                            string textBeforeLink = partsAroundLink[0];

                            string[] linkParts = partsAroundLink[1].Trim().Split('|');
                            string linkText = linkParts[0].TrimEnd().TrimStart();
                            string linkTarget = linkParts.Length > 1 ? linkParts[1].TrimEnd().TrimStart().Trim().Split(']')[0] : string.Empty;

                            string linkedText = textBeforeLink + "<a href=\"" + SafeLinkTarget(linkTarget) + "\">" + linkText + "</a>";
                            // Regular expression block for "*" special case
                            string convertedText = Regex.Replace(linkedText, @"\*([^\*]+)\*", @"<strong>$1</strong>");
                            // Set up result
                            stringBuilder.Append(convertedText);
                            // These lines go to the outer builder while table rows go to html, so
                            // link and plain lines appear before this block's table.
                            stringBuilder.Append("<br>");
                        }
                        else
                        {                 
                            // Replace text with bold
                            string convertedText = Regex.Replace(row, @"\*([^\*]+)\*", @"<strong>$1</strong>");
                            // Set up result
                            stringBuilder.Append(convertedText);
                            stringBuilder.Append("<br>");
                        }
                    }

                    // The table is closed and appended after all rows, so a block whose rows all
                    // took the other branches still produces an empty table.
                    html.Append("</table>");
                    html.Append("<br><br>");
                    stringBuilder.Append(html.ToString());

                }
                else
                {



                    // This is a text case
                    // Regular expression block for "#" special case
                    string convertedText = Regex.Replace(block, @"^\s*#(.*)$", @"<ul><li>$1</li></ul>", RegexOptions.Multiline);

                    // Replace "*" text with <strong>
                    convertedText = Regex.Replace(convertedText, @"\*([^\*]+)\*", @"<strong>$1</strong>");

                    // Display additional line break to separate sections
                    // Set up result
                    stringBuilder.Append(convertedText);
                    // At this point each line of the form "# step" has become "<ul><li>
                    // step</li></ul>". The double break separates text blocks.
                    stringBuilder.Append("<br><br>");


                }


            }
            return stringBuilder.ToString();

        }

        private static string SafeLinkTarget(string target)
        {
            // A target whose scheme runs script when the link is clicked is left out; any other
            // target is kept as it is.
            string decoded = Regex.Replace(WebUtility.HtmlDecode(target), @"[\s\x00-\x1F]", "");
            // Whitespace and control characters were removed after decoding, so " Java Script :x"
            // becomes "JavaScript:x" and matches, ignoring case. A target that does not match is
            // returned in its original, still-encoded form.
            if (Regex.IsMatch(decoded, "^(javascript|vbscript|data):", RegexOptions.IgnoreCase))
                return "#";
            return target;
        }
    }




}

/*
 * Turns template XML into name and content pairs, and picks one dated variant out of a single
 * template element. Read loads the whole stream into a DOM and takes every node matched by the
 * template XPath that carries a name attribute. For user overrides, it rewrites each node's inner
 * XML with two regexes and constant string swaps. GetFlowDocument parses one template, walks its
 * children in document order and returns the outer XML of the child chosen by comparing its from
 * and to attributes with the first day of the audit period. The two methods share only the static
 * logger and the regex instances.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using log4net;

namespace GarlaLio.Helpers.Xml
{
    public class TemplateReader
    {
        public static List<TextTemplate> Read(Stream xmlStream, TemplateReadMode readMode)
        {
            List<TextTemplate> templates = new List<TextTemplate>();
            using (XmlReader reader = XmlReader.Create(xmlStream))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                XmlNodeList templateNodeList = doc.SelectNodes(Const.XmlTemplateNodeXPath);
                foreach (XmlNode templateNode in templateNodeList)
                {
                    // Nodes without the name attribute are skipped, so the result can be shorter
                    // than the node list; duplicate names are kept as separate entries.
                    XmlAttribute name = templateNode.Attributes[Const.XmlTemplateAttributeName];
                    if (name != null)
                    {
                        string content = templateNode.InnerXml;
                        TextTemplate template = new TextTemplate();
                        template.Name = name.Value;
                        if (readMode == TemplateReadMode.UserOverrideTemplates)
                        {
                            // Removes every opening tag that starts with <Template, together with
                            // its attributes; (?s) lets a tag span lines and the non-greedy body
                            // stops at the first >, while closing tags are left in place.
                            content = m_NestedTemplatePattern.Replace(content, string.Empty);
                            // This swap must run before the next step, because running it
                            // afterwards would rewrite the strings that step inserts.
                            content = content.Replace(Const.XmlParentEndTagInnerInnerXml, Const.XmlParentEndTagInnerXml).Trim();
                            // Each </BindingProperty> is replaced together with the run of word
                            // and whitespace characters just before it, so '<BindingProperty>Net
                            // Total</BindingProperty>' keeps only '<BindingProperty>' followed by
                            // the constant.
                            content = m_NestedEndTagPattern.Replace(content, Const.XmlParentEndTagInnerInnerXml);
                            template.Content = content;
                        }
                        else
                        {
                            // Other modes keep the inner XML verbatim.
                            template.Content = content;
                        }
                        templates.Add(template);
                    }
                }
            }
            return templates;
        }

        /// <summary>
        /// Returns the outer XML of the first child whose from and to dates admit the first day of
        /// the audit period; otherwise the last child reached, or the input unchanged if it is not
        /// a template root or fails to parse.
        /// </summary>
        public static string GetFlowDocument(string inputXml)
        {
            // Starts as the input, so a parse failure or a root that is not a template returns the
            // text unchanged.
            string flowDocument = inputXml;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(inputXml);
                if (!string.IsNullOrEmpty(doc.DocumentElement.Name))
                {
                    XmlNodeList childList;
                    // Case-sensitive ordinal match; any other root name leaves the result as the
                    // input.
                    if (string.Equals(Const.XmlTemplateNodeName, doc.DocumentElement.Name, StringComparison.Ordinal))
                    {
                        childList = doc.DocumentElement.ChildNodes;
                        foreach (XmlNode child in childList)
                        {
                            // A child stops the scan only when every date it carries admits the
                            // first day of the audit period.
                            var exitLoop = false;
                            var outOfRange = false;
                            if (child != null)
                            {
                                if (child.Attributes != null)
                                {
                                    XmlAttribute fromAttributeTemplate = child.Attributes[Const.XmlTemplateAttributeFrom];
                                    XmlAttribute toAttributeTemplate = child.Attributes[Const.XmlTemplateAttributeTo];
                                    DateTime dateFrom;
                                    DateTime? dateBeginAudit;
                                    DateTime dateNow;
                                    if (fromAttributeTemplate != null && !string.IsNullOrEmpty(fromAttributeTemplate.Value))
                                    {
                                        // A non-empty attribute is removed before parsing, so it
                                        // is stripped from the returned outer XML even when its
                                        // value is malformed.
                                        child.Attributes.Remove(fromAttributeTemplate);
                                        try
                                        {
                                            // Exact invariant parse; a bad value is logged and
                                            // sets neither flag, so this bound neither stops nor
                                            // blocks the scan.
                                            dateFrom = DateTime.ParseExact(fromAttributeTemplate.Value, Const.DateFormatyyyyMMdd, DateTimeFormatInfo.InvariantInfo);
                                            dateBeginAudit = Parameter.FirstDayOfAuditPeriod;
                                            dateNow = dateBeginAudit.Value;
                                            // Inclusive bound on the date parts only: an audit
                                            // start equal to the from date admits the child.
                                            if (dateNow.Date >= dateFrom.Date)
                                            {
                                                exitLoop = true;
                                            }
                                            else
                                            {
                                                outOfRange = true;
                                            }
                                        }
                                        catch (FormatException ex)
                                        {
                                            LOG.Error(string.Format(Const.LogMsgInvalidDateformatTemplate,
                                                fromAttributeTemplate.Value), ex);
                                        }
                                    }
                                    if (toAttributeTemplate != null && !string.IsNullOrEmpty(toAttributeTemplate.Value))
                                    {
                                        child.Attributes.Remove(toAttributeTemplate);
                                        try
                                        {
                                            var dateTo = DateTime.ParseExact(toAttributeTemplate.Value,
                                                Const.DateFormatyyyyMMdd, DateTimeFormatInfo.InvariantInfo);
                                            dateBeginAudit = Parameter.FirstDayOfAuditPeriod;
                                            dateNow = dateBeginAudit.Value;
                                            // Inclusive upper bound; a to date before the audit
                                            // start sets outOfRange, which blocks the stop even
                                            // when the from date admitted the child.
                                            if (dateNow.Date <= dateTo.Date)
                                            {
                                                exitLoop = true;
                                            }
                                            else
                                            {
                                                outOfRange = true;
                                            }
                                        }
                                        catch (FormatException ex)
                                        {
                                            LOG.Error(string.Format(Const.LogMsgInvalidDateToFormatTemplate,
                                                toAttributeTemplate.Value), ex);
                                        }
                                    }
                                }
                                // Every visited child overwrites the result, including non-element
                                // nodes whose Attributes are null. A child with no dates, or with
                                // dates that fail to parse, is therefore returned when no later
                                // child stops the scan.
                                flowDocument = child.OuterXml;
                            }
                            if (exitLoop && !outOfRange)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                LOG.Error(ex);
            }
            return flowDocument;
        }

        private static readonly ILog LOG = LogManager.GetLogger(typeof(TemplateReader));
        /// <summary>
        /// ExplicitCapture makes the unnamed groups non-capturing; Replace uses only the whole
        /// match.
        /// </summary>
        private static readonly Regex m_NestedEndTagPattern = new Regex(@"(?s)((\w|\s)*</BindingProperty>)",
            RegexOptions.ExplicitCapture);
        private static readonly Regex m_NestedTemplatePattern = new Regex(@"(?s)(<Template(.*?)>)",
            RegexOptions.ExplicitCapture);
    }
}

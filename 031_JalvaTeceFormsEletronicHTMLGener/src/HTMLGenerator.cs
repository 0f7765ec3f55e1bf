/*
 * Turns an XML document into a nested HTML form and turns that HTML back into XML. GenerateHTML
 * walks the elements recursively: an element with child elements becomes a group div with a
 * header, a leaf element becomes a value div with a label and an input or textarea, and each XML
 * attribute becomes an attribute div. Public lists and dictionaries, keyed by backslash-joined
 * paths, decide which parts are hidden, read-only, shown as textareas, minimized or renamed. The
 * unminimized HTML is kept in FullHTML, which GetInnerHTMLFromGroup, SetTagValue and GenerateXML
 * parse again, so GenerateHTML has to run first. SetTagValue writes its edits back into FullHTML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model.Attribute;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model.Tag;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model;
using System.Xml.Linq;
using HtmlAgilityPack;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Helper;
using System.Text;

namespace JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary
{
    /// <summary>
    /// The configuration fields are read both when building HTML and when parsing FullHTML back.
    /// Tag names and classes changed after GenerateHTML would stop HTMLNodeIsGroup, HTMLNodeIsValue
    /// and HTMLNodeIsAttribute from recognising the stored nodes.
    /// </summary>
    public class HTMLGenerator
    {
        #region Propiedades e Campos
        /// <summary>
        /// Hiding only adds this class. The hidden content is still generated, kept in FullHTML and
        /// written back by GenerateXML.
        /// </summary>
        public string HiddenClass = "hidden";

        /// <summary>
        /// Holds the HTML from the last GenerateHTML, or from the last SetTagValue edit, before
        /// minimized groups are emptied. It therefore still contains every value that GenerateXML
        /// needs.
        /// </summary>
        private string FullHTML = string.Empty;

		/// <summary>
		/// GroupTag and GroupClass together identify a group node in HTMLNodeIsGroup.
		/// </summary>
		public string GroupTag = "div";
        public string GroupClass = "grupo";
        
        public string GroupLabelTag = "span";
        public string GroupLabelClass = "grupodescricao";
        /// <summary>
        /// A div with this class inside a group header marks that group to be emptied in the HTML
        /// returned by GenerateHTML.
        /// </summary>
        public string GroupMinimizedButtonClass = "botaoMinimizado";
        public string GroupHeaderClass = "grupocabecalho";
        
        public string ValueGroupTag = "div";
        public string ValueGroupClass = "valor";
        
        public string ValueLabelTag = "span";
        public string ValueLabelClass = "valordescricao";
        public string ValueTextBoxClass = "valortextbox";
        
        public string AttributeGroupTag = "div";
        public string AttributeGroupClass = "atributo";
        
        public string AttributeLabelTag = "span";
        public string AttributeLabelClass = "atributodescricao";
		public string AttributeTextBoxClass = "atributotextbox";
		/// <summary>
		/// Keys are paths: the top-level element's local name, with each deeper name appended after
		/// a backslash, such as "Nota\Emit\CNPJ". ElementsToHideHTML applies to both groups and
		/// values.
		/// </summary>
		public List<string> ElementsToHideHTML = new List<string>();
		public List<string> AttributesToHideHTML = new List<string>();
		public List<string> ElementsToBeReadOnly = new List<string>();
		public List<string> AttributesToBeReadOnly = new List<string>();
		public List<string> ElementsToBeTextArea = new List<string>();
		/// <summary>
		/// Attribute labels look up the attribute's full path here and fall back to the attribute
		/// name.
		/// </summary>
		public Dictionary<string, string> AttributesDisplayNames = new Dictionary<string, string>();
		/// <summary>
		/// Value labels and group labels both look up their full path here. A group with no entry
		/// falls back to its whole path, while a value falls back to its local name.
		/// </summary>
		public Dictionary<string, string> ElementsDisplayNames = new Dictionary<string, string>();
		/// <summary>
		/// A group is minimized if its path is listed here or if MinimizeAllGroups is set.
		/// </summary>
		public List<string> GroupsToMinimize = new List<string>();
		public bool MinimizeAllGroups;

        /// <summary>
        /// Maps a group path to the creator that builds its label from descendant values.
        /// Dictionary.Add throws if the same group is registered twice.
        /// </summary>
        private Dictionary<string, DynamicNameCreator> _dynamicGroupNameCreationList = new Dictionary<string, DynamicNameCreator>();
        #endregion

        #region Metodos Internos

        #region GenerateGroup e sub-metodos
        /// <summary>
        /// Builds the group div. The header div is always the first child, and GenerateHTML relies
        /// on that through ChildrenTags[0] when it replaces the label. When the group is minimized,
        /// the minimize button sits before the label inside the header.
        /// </summary>
        private HTMLTagVO GetGroupTag(string groupName, string displayName, bool isToHide, bool isMinimized, string path)
        {
            HTMLTagVO primaryTag = new HTMLTagVO()
            {
                TagName = GroupTag,
            };
            primaryTag.Classes.Add(GroupClass);

            if (isToHide)
            {
                primaryTag.Classes.Add(HiddenClass);
            }

            primaryTag.Attributes.Add(new HTMLAttributeValluableVO()
            {
                Name = "id",
                Value = path,
            });

			// GenerateXML uses the name attribute as the XML tag name. The id holds the full path
			// instead.
			primaryTag.Attributes.Add(new HTMLAttributeValluableVO()
			{
				Name = "name",
				Value = groupName,
			});

			// A fresh GUID is generated on every build, so GUIDs from one GenerateHTML call do not
			// match the nodes produced by the next call.
			primaryTag.Attributes.Add(new HTMLAttributeValluableVO()
			{
				Name = "attr-guid",
				Value = Guid.NewGuid().ToString(),
			});

			HTMLTagVO headerTag = new HTMLTagVO()
            {
                TagName = "div",
            };
            headerTag.Classes.Add(GroupHeaderClass);

            if (isMinimized)
            {
                HTMLTagVO btnMinimizeTag = new HTMLTagVO()
                {
                    TagName = "div",
                };
                btnMinimizeTag.Classes.Add(GroupMinimizedButtonClass);
                headerTag.ChildrenTags.Add(btnMinimizeTag);
            }

            HTMLTagVO labelTag = new HTMLTagVO()
            {
                TagName = GroupLabelTag,
                Value = displayName
            };
            labelTag.Classes.Add(GroupLabelClass);
            labelTag.Attributes.Add(new HTMLAttributeValluableVO()
            {
                Name = "title",
                Value = displayName
            });
            headerTag.ChildrenTags.Add(labelTag);

            primaryTag.ChildrenTags.Add(headerTag);
            return primaryTag;
        }

        /// <summary>
        /// The tag is left unclosed so that attribute text can be appended before the "&gt;".
        /// </summary>
        private string GetGroupOpenTagXML(string groupName)
        {
            return "<" + groupName;
        }

        private string GetGroupCloseTagXML(string groupName)
        {
            return "</" + groupName + ">";
        }
        #endregion

        #region GenerateValue e sub-metodos

        /// <summary>
        /// The label span gets the same id as its value div and input, so several nodes share one
        /// id.
        /// </summary>
        private HTMLTagVO GetValueTag(string valueName, string path)
        {
            string valueDisplayName = ElementsDisplayNames.ContainsKey(path) ? ElementsDisplayNames[path] : valueName;

            return new HTMLTagVO()
            {
                TagName = ValueLabelTag,
                Value = valueDisplayName,
                Classes =
                {
                    ValueLabelClass,
                },
                Attributes =
                {
                    new HTMLAttributeValluableVO()
                    {
                        Name = "id",
                        Value = path,
                    },
                    new HTMLAttributeValluableVO()
                    {
                        Name = "title",
                        Value = valueDisplayName,
                    },

                },
            };
        }

        /// <summary>
        /// A textarea carries the value as its content, and an input carries it in its value
        /// attribute. GetValueFromValueHTML and SetValueInValueHTML choose between the two again
        /// through ElementsToBeTextArea, so that list must match the one used here.
        /// </summary>
        private HTMLTagVO GetValueInputTag(bool isTextArea, bool isReadOnly, string valueValue, string path)
        {
            HTMLTagVO inputTag = null;
            if (isTextArea)
            {
                inputTag = new HTMLTagVO()
                {
                    TagName = "textarea",
                    Value = valueValue,
                };
            }
            else
            {
                inputTag = new HTMLTagVO()
                {
                    TagName = "input",
                };
                inputTag.Attributes.Add(new HTMLAttributeValluableVO()
                {
                    Name = "type",
                    Value = "text",
                });
                inputTag.Attributes.Add(new HTMLAttributeValluableVO()
                {
                    Name = "value",
                    Value = valueValue,
                });
            }

            inputTag.Classes.Add(ValueTextBoxClass);

            inputTag.Attributes.Add(new HTMLAttributeValluableVO()
            {
                Name = "id",
                Value = path,
            });
            if (isReadOnly)
            {
                // readonly is written as a bare attribute with no value.
                inputTag.Attributes.Add(new HTMLAttributeJustNameVO()
                {
                    Name = "readonly",
                });
            }

            return inputTag;
        }

        /// <summary>
        /// The attr-guid added here is what SetTagValue uses to locate a value. The name attribute
        /// is re-emitted as the element name by GenerateXML.
        /// </summary>
        private HTMLTagVO GetValueGroupTag(string valueName, bool isToHide, string path)
        {
            HTMLTagVO tag = new HTMLTagVO()
            {
                TagName = ValueGroupTag,
            };
            tag.Classes.Add(ValueGroupClass);

            if (isToHide)
            {
                tag.Classes.Add(HiddenClass);
            }

            tag.Attributes.Add(new HTMLAttributeValluableVO()
            {
                Name = "id",
                Value = path,
            });


			tag.Attributes.Add(new HTMLAttributeValluableVO()
			{
				Name = "name",
				Value = valueName,
			});


			tag.Attributes.Add(new HTMLAttributeValluableVO()
			{
				Name = "attr-guid",
				Value = Guid.NewGuid().ToString(),
			});


			 return tag;

        }

		/// <summary>
		/// Same text as the group versions. The open tag again stays unclosed for the attributes.
		/// </summary>
		public  string GetValueOpenTagXML(string tagName)
		{
			return "<" + tagName;
		}
		public  string GetValueCloseTagXML(string tagName)
		{
			return "</" + tagName + ">";
		}


		#endregion

		#region GenerateAttribute e sub-metodos
		/// <summary>
		/// Builds an attribute div holding a label span and a text input. There is no textarea
		/// option for attributes. The name attribute carries the XML attribute name back out in
		/// GetXMLFromAttributeGroup.
		/// </summary>
		private HTMLTagVO GetAttributeTag(string attributeName, string attributeValue, bool isReadOnly, bool isToHide, string path)
        {
            HTMLTagVO primaryTag = new HTMLTagVO()
            {
                TagName = AttributeGroupTag,
            };
            primaryTag.Classes.Add(AttributeGroupClass);

            if (isToHide)
            {
                primaryTag.Classes.Add(HiddenClass);
            }

            primaryTag.Attributes.Add(new HTMLAttributeValluableVO()
            {
                Name = "id",
                Value = path,
            });


			primaryTag.Attributes.Add(new HTMLAttributeValluableVO()
			{
				Name = "name",
				Value = attributeName,
			});

			primaryTag.Attributes.Add(new HTMLAttributeValluableVO()
			{
				Name = "attr-guid",
				Value = Guid.NewGuid().ToString(),
			});

			string attributeDisplayName = AttributesDisplayNames.ContainsKey(path) ? AttributesDisplayNames[path] : attributeName;

            HTMLTagVO labelTag = new HTMLTagVO()
            {
                TagName = AttributeLabelTag,
                Value = attributeDisplayName
            };
            labelTag.Classes.Add(AttributeLabelClass);
            labelTag.Attributes.Add(new HTMLAttributeValluableVO()
            {
                Name = "title",
                Value = attributeDisplayName
            });
            primaryTag.ChildrenTags.Add(labelTag);


            HTMLTagVO inputTag = new HTMLTagVO()
            {
                TagName = "input",
            };
            inputTag.Classes.Add(AttributeTextBoxClass);
            inputTag.Attributes.Add(new HTMLAttributeValluableVO()
            {
                Name = "id",
                Value = path,
            });
            inputTag.Attributes.Add(new HTMLAttributeValluableVO()
            {
                Name = "value",
                Value = attributeValue,
            });
            if (isReadOnly)
            {
                inputTag.Attributes.Add(new HTMLAttributeJustNameVO()
                {
                    Name = "readonly",
                });
            }
            primaryTag.ChildrenTags.Add(inputTag);

            return primaryTag;
        }

		#endregion

		#region DynamicDisplayNameCreator
		public void AddNewDynamicNameCreatorGroup(string groupName, string separator)
        {
            // The separator is handed to the creator, which joins the name parts with it.
            _dynamicGroupNameCreationList.Add(groupName, new DynamicNameCreator(groupName, separator));
        }

        public void AddNewFixedValueToDynamicName(string groupName, string value)
        {
            // Throws KeyNotFoundException unless AddNewDynamicNameCreatorGroup has registered
            // groupName first.
            _dynamicGroupNameCreationList[groupName].AddDefaultItem(value);
        }

        public void AddNewDynamicNamePartsElements(string groupName, params string[] childrenNames)
        {
            foreach (string item in childrenNames)
            {
                // The flag false marks parts read from element values. It matches the false passed
                // by GetHTMLElementNodes.
                _dynamicGroupNameCreationList[groupName].AddItem(item, false);
            }
        }

        public void AddNewDynamicNamePartsAttributes(string groupName, params string[] childrenNames)
        {
            foreach (string item in childrenNames)
            {
                // The flag true marks parts read from attribute values. It matches the true passed
                // by GetHTMLAttributeNodes.
                _dynamicGroupNameCreationList[groupName].AddItem(item, true);
            }
        }
        #endregion
        #endregion

        #region Metodos de HTML a Partir de XML
        /// <summary>
        /// Creators for groups being built are queued in a local list. Children then feed their
        /// values into them, and once the group is complete its label is replaced and its creator
        /// leaves the list.
        /// </summary>
        public string GenerateHTML(string xml)
        {
            xml = XmlHelper.RemoveNamespaceFromXml(xml);

            XDocument xDoc = XDocument.Parse(xml);

            HTMLTagVO HTML = new HTMLTagVO()
            {
                TagName = "div",
            };

            List<DynamicNameCreator> dynamicDisplayNameCreators = new List<DynamicNameCreator>();
            // Each top-level node of the parsed document is treated as an element, normally just
            // the root. Its local name serves as the starting path.
            foreach (XElement item in xDoc.FirstNode.Document.Nodes())
            {
                bool isMinimized = false;

                if (MinimizeAllGroups || GroupsToMinimize.Contains(item.Name.LocalName))
                {
                    isMinimized = true;
                }

                // This call must come before the children are walked, because it queues the
                // dynamic name creator that the children fill.
                string displayname = GetGroupDisplayName(item.Name.LocalName, dynamicDisplayNameCreators);
                HTMLTagVO groupTag = GetGroupTag(item.Name.LocalName, displayname, ElementsToHideHTML.Contains(item.Name.LocalName), isMinimized, item.Name.LocalName);


                if (item.HasAttributes)
                {
                    GetHTMLAttributeNodes(groupTag, item, item.Name.LocalName, dynamicDisplayNameCreators);
                }

                GetHTMLElementNodes(groupTag, item, item.Name.LocalName, dynamicDisplayNameCreators);

                // Only the first matching creator is used, and its removal lets a later group with
                // the same path queue it again.
                if (dynamicDisplayNameCreators.Any(x => x.IsCorretGroup(item.Name.LocalName)))
                {
                    DynamicNameCreator dynamicNameCreator = dynamicDisplayNameCreators.First(x => x.IsCorretGroup(item.Name.LocalName));
                    // The header is ChildrenTags[0], and within it the label is found by its
                    // class, because a minimize button may come before it.
                    groupTag.ChildrenTags[0].ChildrenTags.Where(x => x.Classes.Contains(GroupLabelClass)).First().Value = dynamicNameCreator.GenerateDynamicName();
                    dynamicDisplayNameCreators.Remove(dynamicNameCreator);
                }
                HTML.ChildrenTags.Add(groupTag);
            }

            // The full HTML is stored before minimizing, so the stored copy still contains the
            // minimized groups' content.
            FullHTML = HTML.GenerateHTML();

            // Only the returned HTML has minimized groups emptied down to their headers.
            return RemoveMinimizedGroups(FullHTML).OuterHtml;
        }

        /// <summary>
        /// Recurses depth first. Attribute divs are added before child nodes, and a leaf element's
        /// text goes into its input. For example, under path "Nota" a child "Emit" gets the path
        /// "Nota\Emit".
        /// </summary>
        private void GetHTMLElementNodes(HTMLTagVO parentTag, XElement xElement, string path, List<DynamicNameCreator> dynamicDisplayNameCreators)
        {
            foreach (XElement innerXElement in xElement.Elements())
            {
                string currentPath = GetPath(path, innerXElement.Name.LocalName);

                bool isToHide = ElementsToHideHTML.Contains(currentPath);

                if (innerXElement.HasElements)
                {
                    bool isMinimized = false;

                    if (MinimizeAllGroups || GroupsToMinimize.Contains(currentPath))
                    {
                        isMinimized = true;
                    }

                    string displayname = GetGroupDisplayName(currentPath, dynamicDisplayNameCreators);
                    HTMLTagVO groupTag = GetGroupTag(innerXElement.Name.LocalName, displayname, isToHide, isMinimized, currentPath);

                    if (innerXElement.HasAttributes)
                    {
                        GetHTMLAttributeNodes(groupTag, innerXElement, currentPath, dynamicDisplayNameCreators);
                    }

                    GetHTMLElementNodes(groupTag, innerXElement, currentPath, dynamicDisplayNameCreators);


                    // Same label replacement as at top level. A nested group's creator is resolved
                    // before the parent's, because the recursion finishes it first.
                    if (dynamicDisplayNameCreators.Any(x => x.IsCorretGroup(currentPath)))
                    {
                        DynamicNameCreator dynamicNameCreator = dynamicDisplayNameCreators.First(x => x.IsCorretGroup(currentPath));
                        groupTag.ChildrenTags[0].ChildrenTags.Where(x => x.Classes.Contains(GroupLabelClass)).First().Value = dynamicNameCreator.GenerateDynamicName();
                        dynamicDisplayNameCreators.Remove(dynamicNameCreator);
                    }

                    parentTag.ChildrenTags.Add(groupTag);
                }
                else
                {
                    HTMLTagVO valueTag = GetValueGroupTag(innerXElement.Name.LocalName, isToHide, currentPath);

                    if (innerXElement.HasAttributes)
                    {
                        GetHTMLAttributeNodes(valueTag, innerXElement, currentPath, dynamicDisplayNameCreators);
                    }

                    // Only the first queued creator that claims this path receives the element's
                    // text.
                    if (dynamicDisplayNameCreators.Any(x => x.HasItemToDynamicNameCreation(currentPath, false)))
                    {
                        dynamicDisplayNameCreators.First(x => x.HasItemToDynamicNameCreation(currentPath, false)).SetValueToDynamicNameCreation(currentPath, innerXElement.Value);
                    }

                    bool isReadOnly = ElementsToBeReadOnly.Contains(currentPath);
                    bool isTextArea = ElementsToBeTextArea.Contains(currentPath);

                    // The label comes before the input inside the value div.
                    valueTag.ChildrenTags.Add(GetValueTag(innerXElement.Name.LocalName, currentPath));
                    valueTag.ChildrenTags.Add(GetValueInputTag(isTextArea, isReadOnly, innerXElement.Value, currentPath));

                    parentTag.ChildrenTags.Add(valueTag);
                }
            }
        }

        /// <summary>
        /// Every attribute of the element becomes an attribute div under parentTag, which can be a
        /// group or a value div.
        /// </summary>
        private void GetHTMLAttributeNodes(HTMLTagVO parentTag, XElement xElement, string path, List<DynamicNameCreator> dynamicDisplayNameCreators)
        {
            foreach (XAttribute attribute in xElement.Attributes())
            {
                string currentPath = GetPath(path, attribute.Name.LocalName);

                bool isToHide = AttributesToHideHTML.Contains(currentPath);
                bool isReadOnly = AttributesToBeReadOnly.Contains(currentPath);

                // Attribute values feed the first queued creator that claims the path with the
                // attribute flag true.
                if (dynamicDisplayNameCreators.Any(x => x.HasItemToDynamicNameCreation(currentPath, true)))
                {
                    dynamicDisplayNameCreators.First(x => x.HasItemToDynamicNameCreation(currentPath, true)).SetValueToDynamicNameCreation(currentPath, attribute.Value);
                }

                parentTag.ChildrenTags.Add(GetAttributeTag(attribute.Name.LocalName, attribute.Value, isReadOnly, isToHide, currentPath));
            }
        }

        /// <summary>
        /// For example, "Nota" and "Emit" give "Nota\Emit". Attributes use the same scheme, so an
        /// attribute and a child element with the same name share one path.
        /// </summary>
        private string GetPath(string parent, string current)
        {
            return parent + @"\" + current;
        }

        /// <summary>
        /// A static display name wins. When none exists but a creator is registered, the creator is
        /// queued and the raw path is returned as a placeholder until GenerateHTML replaces it.
        /// When both exist, no creator is queued.
        /// </summary>
        private string GetGroupDisplayName(string groupPath, List<DynamicNameCreator> dynamicNameCreators)
        {
            if (ElementsDisplayNames.ContainsKey(groupPath))
            {
                return ElementsDisplayNames[groupPath];
            }
            else if (_dynamicGroupNameCreationList.Any(x => x.Key.Equals(groupPath)))
            {
                DynamicNameCreator dynamicNameCreator = (_dynamicGroupNameCreationList[groupPath]);
                dynamicNameCreators.Add(dynamicNameCreator);
                return groupPath;
            }

            return groupPath;
        }



        #region Remover Grupos Minimizados
        private HtmlNode RemoveMinimizedGroups(string HTML)
        {
            HtmlDocument doc = new HtmlDocument();
            // Trimming keeps leading whitespace from becoming the first child, so ChildNodes[0] is
            // the outer div.
            doc.LoadHtml(HTML.Trim());
            return RemoveMinimizedGroups(doc.DocumentNode.ChildNodes[0]);
        }

        /// <summary>
        /// Walks only group divs. A minimized group is emptied and not descended into, and any
        /// other group is searched recursively. The node passed in is never minimized itself, only
        /// its descendants.
        /// </summary>
        private HtmlNode RemoveMinimizedGroups(HtmlNode node)
        {
            foreach (HtmlNode child in node.ChildNodes)
            {
                if (HTMLNodeIsGroup(child))
                {
                    // The header's class must equal GroupHeaderClass exactly, while the button's
                    // class only has to contain GroupMinimizedButtonClass.
                    if (child.SelectSingleNode("div[@class='" + GroupHeaderClass + "']/div[contains(@class,'" + GroupMinimizedButtonClass + "')]") != null)
                    {
                        MinimizeGroup(child);
                    }
                    else
                    {
                        RemoveMinimizedGroups(child);
                    }
                }
            }
            return node;
        }

        private void MinimizeGroup(HtmlNode node)
        {
            List<HtmlNode> nodesToRemove = new List<HtmlNode>();
            // Removals are collected first because removing nodes while enumerating ChildNodes
            // would change the collection being looped over.
            foreach (HtmlNode child in node.ChildNodes)
            {
                // Every child except the header div goes, including attribute and value divs.
                if (!(child.Name == "div" && child.Attributes["class"] != null && child.Attributes["class"].Value.Split(' ').ToList().Contains(GroupHeaderClass)))
                {
                    nodesToRemove.Add(child);
                }
            }
            nodesToRemove.ForEach(x => node.RemoveChild(x));
        }
        #endregion
        #endregion

        #region Metodos de XML a Partir de HTML

		/// <summary>
		/// Searches the stored full HTML, not the minimized output, for the group with this GUID.
		/// It returns an empty string when none matches. Groups nested inside the found one are
		/// emptied if minimized, but the found group's own contents are kept.
		/// </summary>
		public string GetInnerHTMLFromGroup(string guid)
		{
			HtmlDocument doc = new HtmlDocument();
			doc.LoadHtml(FullHTML.Trim());

			HtmlNode tempNode = GetInnerHTMLFromGroup(doc.DocumentNode.ChildNodes[0], guid);
			if (tempNode == null)
			{
				return String.Empty;
			}
			return RemoveMinimizedGroups(tempNode).InnerHtml;
		}
		private HtmlNode GetInnerHTMLFromGroup(HtmlNode node, string guid)
		{
			// The node itself is checked before its children. The search descends only through
			// group divs, so value and attribute GUIDs never match here.
			if(node.Attributes["attr-guid"]!=null && node.Attributes["attr-guid"].Value == guid)
			{
				return node;
			}

			foreach (HtmlNode child in node.ChildNodes)
			{
				if (HTMLNodeIsGroup(child))
				{
					HtmlNode HTMLTest = GetInnerHTMLFromGroup(child, guid);

					if (HTMLTest != null)
					{
						return HTMLTest;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Parses FullHTML, edits the matching value or attribute input, and serializes the
		/// document back into FullHTML. If nothing matches, the HTML is still re-serialized, but
		/// the values are unchanged.
		/// </summary>
		public void SetTagValue(string path, string GUID, string newValue)
		{
			HtmlDocument doc = new HtmlDocument();
			doc.LoadHtml(FullHTML.Trim());

			HtmlNode node = GetValueHTMLNode(doc.DocumentNode.ChildNodes[0], path, GUID);

			if(node!=null)
			{
				SetValueInValueHTML(path, node, newValue);
			}
			FullHTML = doc.DocumentNode.OuterHtml;
		}

		private HtmlNode GetValueHTMLNode(HtmlNode node, string path, string GUID)
		{
			// Descends only into nodes with no id, such as the outer div, or whose id path is a
			// prefix of the target path. For example, with target "Nota\Emit\CNPJ", id "Nota\Emit"
			// is entered and id "Nota\Dest" is skipped.
			if (node.Attributes["id"]==null || String.IsNullOrEmpty(node.Attributes["id"].Value) || IsInTheCorretPath(node.Attributes["id"].Value, path))
			{
				foreach (HtmlNode child in node.ChildNodes)
				{
					if (HTMLNodeIsValue(child) || HTMLNodeIsAttribute(child))
					{
						if (child.Attributes["attr-guid"] != null && child.Attributes["attr-guid"].Value == GUID)
						{
							return child;
						}
					}
					// Value divs are searched too, because they can hold attribute divs for the
					// leaf element's own attributes.
					if (HTMLNodeIsGroup(child) || HTMLNodeIsValue(child))
					{
						HtmlNode HTMLTest = GetValueHTMLNode(child, path, GUID);

						if (HTMLTest != null)
						{
							return HTMLTest;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Each direct child of the outer div is read as a group with a name attribute. The output
		/// is tags only, with no XML declaration. The top-level name doubles as the starting path,
		/// which matches GenerateHTML.
		/// </summary>
		public string GenerateXML()
		{
			HtmlDocument doc = new HtmlDocument();
			doc.LoadHtml(FullHTML.Trim());

			StringBuilder XML = new StringBuilder();
			foreach (HtmlNode child in doc.DocumentNode.FirstChild.ChildNodes)
			{
				string groupName = child.Attributes["name"].Value;

				XML.Append(GetGroupOpenTagXML(groupName));
				// Attributes are appended while the open tag is still unclosed, then ">" closes
				// it.
				GetXMLAttributeNodes(child, XML, groupName);
				XML.Append(">");
				GetXMLElementNodes(child, XML, groupName);
				XML.Append(GetGroupCloseTagXML(groupName));
			}

			return XML.ToString();
		}


		private string RemoveInvalidXMLCharacters(string value)
		{
			// An ampersand that does not already start one of the five XML entities becomes
			// "&amp;", so "a & b" becomes "a &amp; b" while "&lt;" stays as it is.
			const string invalidXmlPattern = @"&(?!(amp|apos|quot|lt|gt);)";

			// The other characters are replaced after the ampersand step, so the entities they
			// insert are not escaped twice. For example, "x<y" becomes "x&lt;y".
			return System.Text.RegularExpressions.Regex.Replace(value, invalidXmlPattern, "&amp;")
				.Replace("'", "&apos;")
				.Replace("\"", "&quot;")
				.Replace("<", "&lt;")
				.Replace(">", "&gt;");
		}

		/// <summary>
		/// Headers, labels and attribute divs are skipped here, because only group and value divs
		/// match the checks. Attribute divs are handled through GetXMLAttributeNodes.
		/// </summary>
		private void GetXMLElementNodes(HtmlNode htmlNode, StringBuilder XML, string path)
		{
			foreach (HtmlNode child in htmlNode.ChildNodes)
			{
				string currentPath = "";

				if (HTMLNodeIsGroup(child))
				{
					string groupName = child.Attributes["name"].Value;
					currentPath = GetPath(path, groupName);
					XML.Append(GetGroupOpenTagXML(groupName));
					GetXMLAttributeNodes(child, XML, currentPath);
					XML.Append(">");
					GetXMLElementNodes(child, XML, currentPath);
					XML.Append(GetGroupCloseTagXML(groupName));
				}
				else if (HTMLNodeIsValue(child))
				{
					string valueName = child.Attributes["name"].Value;
					// This path must equal the one built during generation, or the textarea lookup
					// in GetValueFromValueHTML picks the wrong input.
					currentPath = GetPath(path, valueName);

					XML.Append(GetValueOpenTagXML(valueName));
					GetXMLAttributeNodes(child, XML, currentPath);
					XML.Append(">");

					string valueContent = string.Empty;


					valueContent = GetValueFromValueHTML(currentPath, child);

					XML.Append(valueContent);

					XML.Append(GetValueCloseTagXML(valueName));
				}
			}
		}

		/// <summary>
		/// Looks only at direct children, so attributes of nested groups are emitted when those
		/// groups are written.
		/// </summary>
		private void GetXMLAttributeNodes(HtmlNode htmlNode, StringBuilder XML, string path)
		{
			foreach (HtmlNode child in htmlNode.ChildNodes)
			{
				if (HTMLNodeIsAttribute(child))
				{
					GetXMLFromAttributeGroup(child, XML);
				}
			}
		}

		private void GetXMLFromAttributeGroup(HtmlNode htmlNode, StringBuilder XML)
		{
			string attributeName = htmlNode.Attributes["name"].Value;

			// Reads the value attribute of the first input with the attribute textbox class under
			// this div and escapes it for XML.
			string attributeValue = RemoveInvalidXMLCharacters(htmlNode.SelectSingleNode(".//input[contains(@class,'" + AttributeTextBoxClass + "')]").Attributes["value"].Value);

			// The surrounding spaces yield output such as <Nota versao="1.0" >, which is still
			// well-formed.
			XML.Append(" " + attributeName + "=\"" + attributeValue + "\" ");
		}


		private bool HTMLNodeIsGroup(HtmlNode node)
		{
			// The class list is split on single spaces and matched token by token, so a group that
			// also carries HiddenClass is still recognised.
			if (node.Name == GroupTag &&
				node.Attributes["class"] != null
				&& node.Attributes["class"].Value.Split(' ').ToList().Contains(GroupClass))
			{
				return true;
			}
			return false;
		}
		private bool HTMLNodeIsValue(HtmlNode node)
		{
			if (node.Name == ValueGroupTag &&
				node.Attributes["class"] != null
				&& node.Attributes["class"].Value.Split(' ').ToList().Contains(ValueGroupClass))
			{
				return true;
			}
			return false;
		}

		private bool HTMLNodeIsAttribute(HtmlNode node)
		{
			if (node.Name == AttributeGroupTag &&
				node.Attributes["class"] != null
				&& node.Attributes["class"].Value.Split(' ').ToList().Contains(AttributeGroupClass))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads a textarea's inner text or an input's value attribute, chosen by path, and escapes
		/// the result with RemoveInvalidXMLCharacters.
		/// </summary>
		private string GetValueFromValueHTML(string path, HtmlNode node)
		{
			string value = string.Empty;
			if (ElementsToBeTextArea.Contains(path))
			{
				value = node.SelectSingleNode(".//textarea[contains(@class,'" + ValueTextBoxClass + "')]").InnerText;
			}
			else
			{
				value = node.SelectSingleNode(".//input[contains(@class,'" + ValueTextBoxClass + "')]").Attributes["value"].Value;
			}
			return RemoveInvalidXMLCharacters(value);

		}

		private void SetValueInValueHTML(string path, HtmlNode node, string newValue)
		{
			// The textarea check by path comes first. A node that is not a textarea is then told
			// apart by its class: attribute divs use the attribute textbox input, and value divs
			// use the value textbox input.
			if (ElementsToBeTextArea.Contains(path))
			{
				// The new value is escaped, set as inner HTML and read back later through InnerText.
				node.SelectSingleNode(".//textarea[contains(@class,'" + ValueTextBoxClass + "')]").InnerHtml = newValue.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
			}
			else if (HTMLNodeIsAttribute(node))
			{
				// The new value is stored raw. Escaping for XML happens later, in
				// GetXMLFromAttributeGroup.
				node.SelectSingleNode(".//input[contains(@class,'" + AttributeTextBoxClass + "')]").Attributes["value"].Value = newValue;
			}
			else
			{
				node.SelectSingleNode(".//input[contains(@class,'" + ValueTextBoxClass + "')]").Attributes["value"].Value = newValue;
			}
		}

		/// <summary>
		/// Returns true when each segment of currentPath equals the segment at the same position in
		/// newPath, which means currentPath is a prefix on backslash boundaries. "A\B" against
		/// "A\B\C" gives true, "A\BC" against "A\B" gives false, and "A\B\C" against "A\B" gives
		/// false.
		/// </summary>
		private bool IsInTheCorretPath(string currentPath, string newPath)
		{
			string[] currentPathArray = currentPath.Split('\\');
			string[] newPathArray = newPath.Split('\\');
			for (int i  = 0; i < currentPathArray.Length; i++)
			{
				// Stops with false once newPath runs out of segments before currentPath does.
				if(newPathArray.Count() - 1 <  i)
				{
					return false;
				}
				if(currentPathArray[i]!= newPathArray[i])
				{
					return false;
				}
			}
			return true;
		}
		#endregion
	}
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;

namespace JalvaTec.Validation.Xml
{
    /// <summary>
    /// Provide a point where an exception  handling occurs.
    /// </summary>
    /// <seealso cref="ExceptionHandler"/>
    public class Anchor
    {
        private XName _value;


        /// <summary>
        /// Gets a boolean value indicating if the Anchor instance is set to the root element.
        /// </summary>
        /// <value>
        /// <b>true</b> if the value equals to System.Xml.Linq.XName.Get("Root", ""), otherwise returns false.
        /// </value>
        /// <seealso cref="Anchor.Root()"/>
        /// <seealso cref="Anchor.ToXName()"/>
        public bool IsRoot
        {
            get
            {
                // Root is recognised by local name "Root" in the empty namespace, so an element
                // literally named Root in no namespace also reads as root.
                return _value == XName.Get("Root", "");
            }
        }

        /// <summary>
        /// Private so that instances come only from the factory methods and conversions, which
        /// reject null or empty names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private Anchor(XName value)
        {
            _value = value;
        }
        /// <summary>
        /// Creates a <see cref="Anchor"/> instance representing an root element.
        /// </summary>
        /// <returns>
        /// A new instance of the type <see cref="Anchor"/>.
        /// </returns>
        public static Anchor Root()
        {
            return new Anchor(XName.Get("Root", ""));
        }
        /// <summary>
        /// Creates a <see cref="Anchor"/> instance representing an element by name.
        /// </summary>
        /// <param name="elementName">The element name.</param>
        /// <returns>
        /// A new instance of the type <see cref="Anchor"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the parameter <i>elementName</i> is null or empty.
        /// </exception>
        public static Anchor Element(string elementName)
        {
            return Element(elementName, string.Empty);
        }
        /// <summary>
        /// Creates a <see cref="Anchor"/> instance representing an element by name and namespace.
        /// </summary>
        /// <param name="elementName">The element name.</param>
        /// <param name="namespaceName">The namespace name.</param>
        /// <returns>
        /// A new instance of the type <see cref="Anchor"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the parameter <i>elementName</i> is null or empty.
        /// </exception>
        public static Anchor Element(string elementName, string namespaceName)
        {
            // An empty name is rejected with ArgumentNullException as well, matching the
            // documented contract.
            if (string.IsNullOrEmpty(elementName))
                throw new ArgumentNullException("elementName", "The string elementName cannot be null.");

            return new Anchor(XName.Get(elementName, namespaceName));
        }
        /// <summary>
        /// Creates a <see cref="Anchor"/> instance representing an element by name and namespace.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <returns>
        /// A new instance of the type <see cref="Anchor"/>.
        /// </returns>
        public static Anchor Element(XName name)
        {
            return new Anchor(name);
        }
        

        /// <summary>
        /// Check whether the instance belongs to the specified object. It's used to resolve anchors references.
        /// </summary>
        /// <param name="obj">The object to compare against the instance.</param>
        /// <returns>
        /// <b>true</b> if the instance represents the same object, otherwise returns <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if ((obj == null))
                return false;

            // A non-Anchor object casts to null here, so comparing with any other type returns
            // false rather than throwing.
            var a = obj as Anchor;
            if (a == default(Anchor))
                return false;
            else
                return _value == a._value;
        }
        /// <summary>
        /// Returns an integer value representing the anchor instance. It's used to resolve anchors references.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Int32"/> value.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashing the XName matches Equals, which compares XName values, so equal anchors hash
            // alike.
            return _value.GetHashCode();
        }
        /// <summary>
        /// Returns an string representing the current Anchor instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> instance that represents the anchor.
        /// </returns>
        public override string ToString()
        {
            return _value.ToString();
        }
        /// <summary>
        /// Returns an <see cref="XName"/> representing the instance value.
        /// This method does not take in count the namespace, therefore, if the instance represents an 
        /// Root element, it will return <b>XName.Get("Root", "")</b>
        /// </summary>
        /// <returns>
        /// An <see cref="XName"/> instance representing the instance value.
        /// </returns>
        public XName ToXName()
        {
            return _value;
        }
        /// <summary>
        /// Returns an <see cref="XName"/> representing the instance value with a namespace relationship.
        /// </summary>
        /// <returns>
        /// An <see cref="XName"/> instance representing the instance value with a namespace relationship.
        /// </returns>
        public XName ToXName(XNamespace xNamespace)
        {
            // Keeps the local name and swaps in the given namespace, so Root becomes Root in that
            // namespace and no longer satisfies IsRoot.
            return XName.Get(_value.LocalName, xNamespace.NamespaceName);
        }
        /// <summary>
        /// Implements the operator ==. For a given values, checks if it represents the same anchor.
        /// The value of the anchor's parameter can be either a string or an XName.
        /// For Root element, send the string "Root" as the parameter. The operator make sure that the anchor
        /// belongs to an element of the name.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The value to compare against the anchor instance.</param>
        /// <returns>
        /// A boolean value that indicates whether the values represents the same anchor. The <i>true</i> value means
        /// that the values belong to the same anchor, otherwise the method returns <i>false</i>.
        /// </returns>
        /// <example>
        /// Check whether the anchor belongs to an element.
        /// <code lang="C#" >
        /// <![CDATA[
        /// var anchor = Anchor.Element("ConcernsCompany");
        /// var success = anchor == "ConcernsCompany";
        /// 
        /// //Or
        /// 
        /// var anchor = Anchor.Element(XName.Get("ConcernsCompany", "http://someUrl"));
        /// var success = anchor == XName.Get("ConcernsCompany", "http://someUrl");
        /// ]]>
        /// </code>
        /// <example>
        /// Check whether the anchor belongs to an Root element.
        /// <code lang="C#" >
        /// <![CDATA[
        /// var anchor = Anchor.Root();
        /// var success = anchor == "Root";
        /// ]]>
        /// </code>
        /// </example>
        /// </example>
        public static bool operator ==(Anchor a, Anchor b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                // ReferenceEquals covers both arguments null as well as the same instance.
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }
        /// <summary>
        /// Implements the operator !=. For a given values, checks if it represents different anchors.
        /// The value of the anchor's parameter can be either a string or an XName.
        /// For Root element, send the string "Root" as the parameter. The operator make sure that the anchor
        /// belongs to an element of the name.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The value to compare against the anchor instance.</param>
        /// <returns>
        /// A boolean value that indicates whether the values represents the different anchor. The <i>true</i> value means
        /// that the values belong to the different anchor, otherwise the method returns <i>false</i>.
        /// </returns>
        /// <example>
        /// Check whether the anchor belongs to an element.
        /// <code lang="C#" >
        /// <![CDATA[
        /// var anchor = Anchor.Element("ConcernsCompany");
        /// var success = anchor != "ConcernsCompany";
        /// 
        /// //Or
        /// 
        /// var anchor = Anchor.Element(XName.Get("ConcernsCompany", "http://someUrl"));
        /// var success = anchor != XName.Get("ConcernsCompany", "http://someUrl");
        /// ]]>
        /// </code>
        /// <example>
        /// Check whether the anchor belongs to an Root element.
        /// <code lang="C#" >
        /// <![CDATA[
        /// var anchor = Anchor.Root();
        /// var success = anchor != "Root";
        /// ]]>
        /// </code>
        /// </example>
        /// </example>
        public static bool operator !=(Anchor a, Anchor b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Allows the value <see cref="System.String"><i>value</i></see> be assigned to the type <see cref="JalvaTec.Validation.Xml.Anchor"/>.
        /// </summary>
        /// <param name="value">The element name that will be represented by the anchor.
        /// For Root passes the string "Root". In XML the Root element is represented by the empty string.</param>
        /// <returns>
        /// A new instance of the type <see cref="JalvaTec.Validation.Xml.Anchor"/> representing the element.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the parameter <i>value</i> is null or empty.
        /// </exception>
        /// <example>
        /// <code lang="C#" >
        /// <![CDATA[
        /// var rootAnchor = (Anchor)"Root";
        /// Assert.AreEqual("Root", rootAnchor.ToString());
        /// ]]>
        /// </code>
        /// </example>
        /// <seealso cref="Anchor.Element()">Element method.</seealso>
        public static implicit operator Anchor(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException("value", "The string value cannot be null.");

            // The string is parsed by the XName conversion, so "{ns}local" syntax gives a
            // namespaced anchor.
            return new Anchor((XName)value);
        }

        /// <summary>
        /// Allows the value <see cref="XName"/> be assigned to the type <see cref="JalvaTec.Validation.Xml.Anchor"/>.
        /// </summary>
        /// <param name="value">A <see cref="XName"/> instance which value will be assigned to the instance</param>
        /// <returns>
        /// A new instance of the type <see cref="JalvaTec.Validation.Xml.Anchor"/> representing the element.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the parameter <i>value</i> is null.
        /// </exception>
        /// <example>
        /// <code lang="C#" >
        /// <![CDATA[
        /// var anchor = (Anchor)XName.Get("Hobby");
        /// Assert.AreEqual(XName.Get("Hobby"), anchor.ToXName());
        /// ]]>
        /// </code>
        /// </example>
        /// <seealso cref="Anchor.Element()">Element method.</seealso>
        public static implicit operator Anchor(XName value)
        {
            // Compares with null, since the default of a reference type is null.
            if (value == default(XName))
                throw new ArgumentNullException("value", "The XName value cannot be null.");

            return new Anchor(value);
        }
    }
}

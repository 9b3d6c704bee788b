using System;
using System.Xml.Linq;

namespace Highscores2
{
    /// <summary>
    /// Writes each field as a child element of the given element.
    /// </summary>
    internal class XmlWriteMarshal : Marshal
    {
        public XmlWriteMarshal(XElement a_element)
        {
            m_element = a_element;
        }

        public void Marshal(string name, ref DateTime date)
        {
            m_element.Add(new XElement(name, date));
        }

        public void Marshal(string name, ref string txt)
        {
            m_element.Add(new XElement(name, txt));
        }

        public void Marshal(string name, ref int val)
        {
            m_element.Add(new XElement(name, val));
        }

        private XElement m_element;
    }

    /// <summary>
    /// Reads each field back from the child element of the same name.
    /// </summary>
    internal class XmlReadMarshal : Marshal
    {
        public XmlReadMarshal(XElement a_element)
        {
            m_element = a_element;
        }

        public void Marshal(string name, ref DateTime date)
        {
            date = (DateTime)m_element.Element(name);
        }

        public void Marshal(string name, ref string txt)
        {
            txt = (string)m_element.Element(name);
        }

        public void Marshal(string name, ref int val)
        {
            val = (int)m_element.Element(name);
        }

        private XElement m_element;
    }
}

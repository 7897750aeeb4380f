/*
 * Reads per-rule settings from a property's validation-rules XML. A default instance with
 * MustBeEnforced false is created first, both as the fallback result and to learn which element
 * name to look for. If that element exists, the rule is either simply switched on or its settings
 * are fully deserialised.
 */
using System;
using System.ComponentModel.Design;
using Csla.Core;
using Csla.Rules;
using System.Xml.Serialization;
using System.Text.Json;
namespace CalneDor.Core.Design.Rules.CustomProperties
{
    internal static class XMLRuleDataDeserialiser
    {
        public static T DeserialiseRuleData<T>(string rulesXML)
            where T : class, IRuleData, new()
        {
            // Do this so we can determine the root element name.
            T ruleData = CreateDefaultRuleData<T>();

            // No XML means no rules, so enforcement stays off.
            if (String.IsNullOrWhiteSpace(rulesXML))
                return ruleData;

            var root = System.Xml.Linq.XDocument.Parse(rulesXML).Root;
            // Only direct children of the document root are searched. For example,
            // "<Rules><Required/></Rules>" enables Required, but a document whose root is itself
            // <Required/> does not.
            var element = root.Element(ruleData.RootElementName);
            if (element == null) 
                return ruleData;

            ruleData = DeserialiseData<T>(element);

            return ruleData;
        }

        private static T DeserialiseData<T>(System.Xml.Linq.XElement element)
            where T : class, IRuleData, new()
        {
            T ruleData = new T();

            if (ruleData.SkipFullDeserialisation)
            {
                // The rule declaration element is enough!
                ruleData.MustBeEnforced = true;
                return ruleData;
            }
            
            // Do the full deserialisation!
            System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(typeof(T));
            // The full path relies on T's XML mapping matching the found element, and all settings
            // are taken from the deserialised content.
            ruleData = (T)serializer.Deserialize(element.CreateReader());

            return ruleData;
        }

        private static T CreateDefaultRuleData<T>()
            where T : class, IRuleData, new()
        {
            T ruleData = new T();
            ruleData.MustBeEnforced = false;
            return ruleData;
        }
    }
}

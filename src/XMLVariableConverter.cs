/*
 * Declares a public class that has no members.
 */
using System.Xml.Serialization;

public class XMLVariableConverter {

}

/*
 * Holds one logged setup step as three XML attributes, id, desc and error, on a process element.
 */
using System.Xml.Serialization;

namespace Supervisor100Configuration.Models;

/// <summary>
/// Process item of configuration setup
/// </summary>
[System.Serializable]
public class ProcessLog
{
    [XmlAttribute("id")]
    public string Id { get; set; }
    [XmlAttribute("desc")]
    public string Description { get; set; }
    [XmlAttribute("error")]
    public string Error { get; set; }
}

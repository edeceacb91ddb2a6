/*
 * Root of the XML log: a processes element whose children are repeated process elements, one per
 * entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Supervisor100Configuration.Models;

/// <summary>
/// Processes setup list
/// </summary>
[System.Serializable]
[XmlRoot("processes")]
public class Processes
{
    [XmlElement("process")]
    public List<ProcessLog> ProcessList { get; set; }
}

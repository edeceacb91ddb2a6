using Supervisor100Configuration.Constants;
using Supervisor100Configuration.Models;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Supervisor100Configuration.Logs;

/// <summary>
/// Utility for log of setup process
/// </summary>
public static class LogUtility
{
    /// <summary>
    /// Defaults to the executable's folder until SetLogDirPath changes it.
    /// </summary>
    private static string _logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ServiceConstants.LogConfig);

    /// <summary>
    /// Cleanup the log file before creation new log session
    /// </summary>
    public static void CleanLog()
    {
        if (File.Exists(_logPath))
            File.Delete(_logPath);
    }

    /// <summary>
    /// Set log path
    /// </summary>
    /// <param name="logDirPath"></param>
    public static void SetLogDirPath(string logDirPath)
    {
        if (!string.IsNullOrEmpty(logDirPath))
        {
            _logPath = Path.Combine(logDirPath, ServiceConstants.LogConfig);
            // Changing the folder also deletes any existing log there, which starts a new session.
            CleanLog();
        }
    }

    /// <summary>
    /// Create a log in xml format
    /// </summary>
    /// <param name="processId"></param>
    /// <param name="error"></param>
    public static void CreateXmlLog(string processId, string error)
    {
        try
        {
            // Every call reads the whole file, appends one entry and rewrites the file, so the
            // cost grows with the log size.
            XmlSerializer serializer = new XmlSerializer(typeof(Models.Processes));
            Models.Processes processes = null;

            // vérifier s'il existe le fichier de log
            if (!File.Exists(_logPath))
            {
                ProcessLog process = new ProcessLog
                {
                    Id = processId,
                    Description = ProcessDescriptions.GetDescriptionById(processId),
                    Error = error
                };

                processes = new Models.Processes
                {
                    ProcessList = [process]
                };

                // Sérialiser la liste en XML
                using (var writer = new FileStream(_logPath, FileMode.Create))
                {
                    serializer.Serialize(writer, processes);
                }
            }
            else
            {
                //Pas de premier log
                using (var reader = new FileStream(_logPath, FileMode.Open))
                {
                    // A file written by CreateLog is not valid XML, so deserializing it throws and
                    // the entry is silently lost.
                    processes = (Models.Processes)serializer.Deserialize(reader);
                    processes.ProcessList.Add(new ProcessLog
                    {
                        Id = processId,
                        Description = ProcessDescriptions.GetDescriptionById(processId),
                        Error = error
                    });
                }

                // Sérialiser la liste en XML
                using (var writer = new FileStream(_logPath, FileMode.Create))
                {
                    serializer.Serialize(writer, processes);
                }
            }
        }
        catch
        {
            // Pas de log en cas d'exception
        }
    }

    /// <summary>
    /// Create a log of a process
    /// </summary>
    /// <param name="processId">Id of process</param>
    /// <param name="error">message</param>
    public static void CreateLog(string processId, string error)
    {
        try
        {
            // CreateText truncates the file, so only the most recent CreateLog entry survives.
            using (StreamWriter writerLog = File.CreateText(_logPath))
            {
                writerLog.WriteLine(processId);
                writerLog.WriteLine(ProcessDescriptions.GetDescriptionById(processId));
                writerLog.WriteLine(error);
            }
        }
        catch 
        { 
            // Pas de log en cas d'exception
        }
    }
}

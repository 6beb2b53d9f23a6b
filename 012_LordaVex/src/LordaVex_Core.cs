/*
 * Declares the contracts for a historian client: connection settings, and operations to read
 * archived, current and calculated values, write floats, query point metadata, connect and
 * terminate.
 */
using System;
using System.Text;
using LordaVex;

namespace LordaVex
{
    public interface ILordaVexConnectInfo
    {
        bool UseSimulator { get; set; }
        string HistorianType { get; set; }
        bool IsLocal { get; set; }
        bool IsRemote { get; set; }
        string Protocol { get; set; }
        string ServerName { get; set; }
        string Port { get; set; }
        string ServiceName { get; set; }
    }

    public interface ILordaVex
    {
        HistValue GetArchiveValue(DateTime time, string tagName, string serverName);
        HistValue GetCurrentValue(string tagName, string serverName);
        HistValue GetCalculateValue(DateTime startTime, DateTime endTime, string tagName, string serverName);
        bool PutValue(string tagName,string serverName,DateTime time,float val);
        DateTime GetPointCreationDateTime(string tagName, string serverName);
        string GetPointUnitString(string tagName, string serverName);
        /// <summary>
        /// Reports errors through the caller's StringBuilder and returns an int status; the
        /// interface defines neither the codes nor how the count limit applies.
        /// </summary>
        int Connect(string serverName, StringBuilder errString, int maxErrorStringCount);
        void Terminate();
    }
}

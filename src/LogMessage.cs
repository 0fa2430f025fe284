/*
 * Pairs a message string with its Unity log type.
 */
using UnityEngine;

internal class LogMessage
{
    public string Message;
    public LogType Type;

    public LogMessage(string msg, LogType type)
    {
        Message = msg;
        Type = type;
    }
}

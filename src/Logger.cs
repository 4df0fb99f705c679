using System;
using System.Windows.Forms;
using System.Diagnostics;

public static class Logger
{
    #region 내부적으로 사용할 변수들
    /// <summary>
    /// Event Log - Source
    /// </summary>
    private static string eventLogSource = "IxdeRex";
    /// <summary>
    /// Event Log - LogName
    /// </summary>
    private static string eventLogName = "Application";

    /// <summary>
    /// 마지막 출력한 제목값
    /// </summary>
    public static string lastMessage = string.Empty;

    /// <summary>
    /// 마지막 출력한 내용값
    /// </summary>
    public static string lastDetails = string.Empty;

    /// <summary>
    /// 마지막으로 발생한 오류 예외 클래스
    /// </summary>
    public static Exception lastException = null;

    /// <summary>
    /// 로그 기록시 무조건 알림 메세지 출력 여부
    /// </summary>
    public static bool showMessageBoxes = false;

    /// <summary>
    /// 오류 출력시, 오류문 스택 추적 여부
    /// </summary>
    public static bool includeStackTrace = false;
    #endregion

    /// <summary>
    /// Event Log - source
    /// </summary>
    /// <param name="value"></param>
    public static void SetSource(string value)
    {
        eventLogSource = value;
    }

    /// <summary>
    /// 로그 기록
    /// </summary>
    /// <param name="title"></param>
    /// <param name="message"></param>
    public static void Log(string title, string message)
    {
        Log(title, message, showMessageBoxes);
    }

    /// <summary>
    /// 로그 기록
    /// </summary>
    /// <param name="title"></param>
    /// <param name="message"></param>
    /// <param name="msgboxDisplay"></param>
    public static void Log(string title, string message, bool msgboxDisplay)
    {
        Log(title, message, msgboxDisplay, EventLogEntryType.Information, 1);
    }

    /// <summary>
    /// 로그 기록
    /// </summary>
    /// <param name="title"></param>
    /// <param name="message"></param>
    /// <param name="msgboxDisplay"></param>
    /// <param name="entryType"></param>
    /// <param name="eventId"></param>
    public static void Log(string title, string message, bool msgboxDisplay, EventLogEntryType entryType, int eventId)
    {
        // Checking or creating an event source can need administrator rights. Any exception here
        // propagates, and the event is not written.
        if (!EventLog.SourceExists(eventLogSource))
        {
            // A newly created source may not be usable until the event log registers it, so the
            // first write can fail.
            EventLog.CreateEventSource(eventLogSource, eventLogName);
        }

        // The title and message are joined as "title: message" into one entry.
        EventLog.WriteEntry(eventLogSource, title + ": " + message, entryType, eventId);

        // lastMessage and lastDetails change only after a successful write.
        lastMessage = title;
        lastDetails = message;

        if (msgboxDisplay)
        {
            // Stop is the default icon, used for Error and for any type other than Information or
            // Warning.
            MessageBoxIcon alertImage = MessageBoxIcon.Stop;

            if (entryType == EventLogEntryType.Information) {
                alertImage = MessageBoxIcon.Information;
            }
            else if (entryType == EventLogEntryType.Warning) {
                alertImage = MessageBoxIcon.Warning;
            }

            MessageBox.Show(message, title, MessageBoxButtons.OK, alertImage);
        }
    }

    /// <summary>
    /// 오류 기록
    /// </summary>
    /// <param name="title"></param>
    /// <param name="exception"></param>
    public static void LogException(string title, Exception exception)
    {
        // This uses the global showMessageBoxes flag as the default.
        LogException(title, exception, showMessageBoxes);
    }

    /// <summary>
    /// 오류 기록
    /// </summary>
    /// <param name="title"></param>
    /// <param name="exception"></param>
    /// <param name="msgboxDisplay"></param>
    public static void LogException(string title, Exception exception, bool msgboxDisplay)
    {
        // GetBaseException gives the innermost exception, so the messages of wrapping exceptions
        // are dropped.
        string message = exception.GetBaseException().Message;
        lastException = exception;

        if (includeStackTrace)
        {
            message += ": " + exception.GetBaseException().StackTrace;
        }

        // Errors are logged with event ID 2, while ordinary logs use 1.
        Log(title, message, msgboxDisplay, EventLogEntryType.Error, 2);
    }
}

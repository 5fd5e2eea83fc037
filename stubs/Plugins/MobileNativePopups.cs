// Stand-in for the Mobile Native Pop-ups plug-in: the device's native dialogs. A dialog stays open until the device
// (the host's input) answers it with Answer; Dismiss closes it unanswered.
using System;
using System.Collections.Generic;

public enum MNDialogResult
{
    CLOSED,
    YES,
    NO
}

public class MobileNativeDialog
{
    public Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message, string yes, string no)
    {
        MNP.Open(title, message, result => { if (OnComplete != null) OnComplete(result); });
    }
}

public class MobileNativeMessage
{
    public Action OnComplete;

    public MobileNativeMessage(string title, string message, string ok)
    {
        MNP.Open(title, message, result => { if (OnComplete != null) OnComplete(); });
    }
}

public static class MNP
{
    static readonly List<Action<MNDialogResult>> PendingAnswers = new List<Action<MNDialogResult>>();

    public static event Action<string, string> Shown;

    public static int OpenDialogs { get { return PendingAnswers.Count; } }

    internal static void Open(string title, string message, Action<MNDialogResult> answer)
    {
        PendingAnswers.Add(answer);
        if (Shown != null) Shown(title, message);
    }

    /// <summary>The device's answer to the dialog on top.</summary>
    public static void Answer(MNDialogResult result)
    {
        if (PendingAnswers.Count == 0) return;
        var answer = PendingAnswers[PendingAnswers.Count - 1];
        PendingAnswers.RemoveAt(PendingAnswers.Count - 1);
        answer(result);
    }

    public static void DismissDialog()
    {
        PendingAnswers.Clear();
    }
}

// Stand-in for the NativeShare plug-in, not the plug-in: there is no device share sheet, so Share
// prints what it would be handed.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    readonly List<string> files = new List<string>();
    string subject = string.Empty;
    string text = string.Empty;

    public NativeShare AddFile(string filePath)
    {
        files.Add(filePath);
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        Debug.Log("Share sheet: subject \"" + subject + "\", text \"" + text + "\", files " + string.Join(", ", files));
    }
}

/*
 * Serializable holder for an array of text lines together with a date and a month, both stored as
 * strings.
 */
using System;
[Serializable]
public class TextData
{
    public string[] data;
    public string Bdate;
    public string Bmonth;
}

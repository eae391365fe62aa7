/*
 * Serializable shapes for a response carrying an id and a list of dated data entries.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class WebData
{
    public string id;
    public List<ReturnedContent> data;
    public WebData() { }
}

[Serializable]
public class ReturnedContent
{
    public string data;
    public string date;
    public ReturnedContent() { }
}

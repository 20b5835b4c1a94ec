/*
 * Finds the names of leaf folder elements in an XML string by their starting letter. FolderNames
 * loads the text with no resolver, so external references are not fetched. It keeps each childless
 * folder whose name starts with the given letter, ignoring case. Start runs Test on a fixed
 * sample.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class Folders : MonoBehaviour
{
    public static IEnumerable<string> FolderNames(string xml, char startingLetter)
    {
        var folderNames = new List<string>();
        var xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);
        var nodes = xmlDoc.GetElementsByTagName("folder");
        foreach (XmlNode node in nodes)
        {
            // Only childless elements count, so in Test's sample c and program files are skipped.
            if (!node.HasChildNodes)
            {
                Debug.Log("HAS NODE");
                var nodeName = string.Empty;
                if (node.Attributes["name"] != null)
                {
                    nodeName = node.Attributes["name"].Value;
                }

                Debug.Log("NODE NAME " + nodeName);

                // A missing or empty name attribute leaves nodeName empty, and this check excludes
                // it.
                if (nodeName.Length > 0)
                {
                    var letter = nodeName.ToCharArray()[0].ToString();

                    if (letter.ToUpper() == startingLetter.ToString().ToUpper())
                        folderNames.Add(nodeName);
                }
            }
        }

        return folderNames;
    }

    void Start()
    {
        Test();
    }

    public void Test()
    {
        var xmlfolders ="<?xml version=\"1.0\" encoding=\"UTF-8\"?><folder name=\"c\"><folder name=\"program files\"><folder name=\"uninstall information\" /></folder><folder name=\"users\" /></folder>";
        Debug.Log("Parse Test");
        // With 'u' this logs uninstall information and users.
        foreach (var nm in FolderNames(xmlfolders, 'u'))
        {
            Debug.Log(nm);
        }
    }
}

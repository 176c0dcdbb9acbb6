// Stand-in for the share sheet behind the maker's share plug-in: it prints what would be posted.
using System;
using System.IO;
using UnityEngine;

namespace Pririmex
{
    public class PostSNS : MonoBehaviour
    {
        public void ShareWithImage(string message, string url, string imagePath)
            => Console.WriteLine("PostSNS.ShareWithImage " + message + " " + url + " " + imagePath + " (" + new FileInfo(imagePath).Length + " bytes)");
    }
}

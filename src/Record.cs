/*
 * Keeps two sorted lists of integer times, one per game mode, and saves them as text files under
 * pdata. Load must run before UpdateNormal or UpdateAngel, which add to the lists. Write then
 * rewrites both files in the format Load reads: one integer per line, followed by an End line.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flie
{
    /// <summary>
    /// Record
    /// </summary>
    public class Record
    {
        public static List<int> _angelRecords;
        public static List<int> _normalRecords;

        public Record()
        {

        }

        public static void Load()
        {
            _normalRecords = new List<int>();
            using StreamReader readfile = File.OpenText("pdata/normal.flyfrecord");
            string strReadLine = readfile.ReadLine();
            // An empty file is rejected outright. Otherwise lines are parsed until one starts with
            // End, and int.Parse throws on any non-numeric line before that.
            if (strReadLine == null)
            {
                throw (new Exception("No info in record file"));
            }
            while (!strReadLine.StartsWith("End"))
            {
                _normalRecords.Add(int.Parse(strReadLine));
                strReadLine = readfile.ReadLine();
            }
            readfile.Close();

            _angelRecords = new List<int>();
            using StreamReader angelfile = File.OpenText("pdata/angel.flyfrecord");
            strReadLine = angelfile.ReadLine();
            if (strReadLine == null)
            {
                throw (new Exception("No info in record file"));
            }
            while (!strReadLine.StartsWith("End"))
            {
                _angelRecords.Add(int.Parse(strReadLine));
                strReadLine = angelfile.ReadLine();
            }
            angelfile.Close();
        }//Load()

        public static void Write()
        {
            // File.CreateText creates or empties the file, so each Write replaces the old
            // contents. A null list still produces a lone End line, which Load reads as an empty
            // list.
            StreamWriter writefile = File.CreateText("pdata/normal.flyfrecord");
            if (_normalRecords != null)
            {
                for (int i = 0; i < _normalRecords.Count; i++)
                    writefile.WriteLine(_normalRecords[i]);
            }
            writefile.WriteLine("End");
            writefile.Close();

            writefile = File.CreateText("pdata/angel.flyfrecord");
            if (_angelRecords != null)
            {
                for (int i = 0; i < _angelRecords.Count; i++)
                    writefile.WriteLine(_angelRecords[i]);
            }
            writefile.WriteLine("End");
            writefile.Close();
        }//Write()

        public static void UpdateAngel(int t)
        {
            _angelRecords.Add(t);
            // Sorting after each add keeps the list ascending: [30, 50] plus 40 becomes [30, 40,
            // 50].
            _angelRecords.Sort();
        }//UpdateAngel(int t)

        public static void UpdateNormal(int t)
        {
            _normalRecords.Add(t);
            _normalRecords.Sort();
        }//UpdateNormal(int t)
    }//class Record
}

/*
 * Converts between four views of a display resolution: a numeric resolution index, a display
 * string, a pixel Size, and a "line", which is a position in the key enumeration order of the
 * presentation dictionary. Both dictionaries use the same index keys (0–38 and 96–99), so an index
 * from one is valid in the other. Failed lookups return -1, an empty string or a 0x0 size rather
 * than throwing.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using Teltavex;
using System.Linq;


namespace Teltavex
{
    public static partial class ResolutionDictionary
    {
        /// <summary>
        /// indexToPresentation index equal  to resolution index parameter
        /// </summary>
        private static Dictionary<int, string> indexToPresentation = new Dictionary<int, string>()
        {
            {0, "Native HDMI" },
            {1 ,"640x480@60" },
            {2 ,"640x480@75" },
            {3 , "800x600@50" },
            {4 , "800x600@60" },
            {5 ,"800x600@75" },
            {6 ,"1024x768@50" },
            {7 ,"1024x768@60" },
            {8 ,"1024x768@75" },
            {9 ,"1280x768@50" },
            {10 ,"1280x768@60" },
            {11 , "1280x720@60" },
            {12 , "1280x800@60" },
            {13 ,"1280x1024@50" },
            {14 ,"1280x1024@60" },
            {15 ,"1280x1024@75" },
            {16 ,"1366x768@50" },
            {17 ,"1366x768@60" },
            {18 ,"1400x1050@50" },
            {19 ,"1400x1050@60" },
            {20 ,"1600x1200@50" },
            {21 , "1600x1200@60" },
            {22 , "1680x1050@60" },
            {23 ,"1920x1080@60" },
            {24 ,"1920x1200@60" },
            {25 , "480p@60" },
            {26 , "576p60" },
            {27 , "720p50" },
            {28 ,"720p60" },
            {29 ,"1080i@50" },
            {30 ,"1080i@60" },
            {31 ,"1080p@50" },
            {32 , "1080p@60" },
            {33 , "480p@59.94" },
            {34 ,"720p@59.94" },
            {35 , "1080i@59.94" },
            {36 , "1080p@23.98" },
            {37 ,"1080p@29.97" },
            {38 ,"1080p@59.94" },
            {96 ,"Custom 1" },
            {97 ,"Custom 2" },
            {98 ,"Custom 3" },
            {99 ,"Custom 4" }
        };
        /// <summary>
        /// indexToWinSize index equal  to resolution index parameter
        /// </summary>
        private static Dictionary<int, System.Drawing.Size> indexToWinSize = new Dictionary<int, System.Drawing.Size>()
        {
            {0, new System.Drawing.Size(1920,1080) },
            {1 ,new System.Drawing.Size(640,480) },
            {2 ,new System.Drawing.Size(640,480) },
            {3 ,new System.Drawing.Size(800,600) },
            {4 ,new System.Drawing.Size(800,600) },
            {5 ,new System.Drawing.Size(800,600) },
            {6 ,new System.Drawing.Size(1024,768) },
            {7 ,new System.Drawing.Size(1024,768) },
            {8 ,new System.Drawing.Size(1024,768) },
            {9 ,new System.Drawing.Size(1280,768) },
            {10 ,new System.Drawing.Size(1280,768) },
            {11 ,new System.Drawing.Size(1280,720) },
            {12 ,new System.Drawing.Size(1280,800) },
            {13 ,new System.Drawing.Size(1280,1024) },
            {14 ,new System.Drawing.Size(1280,1024) },
            {15 ,new System.Drawing.Size(1280,1024) },
            {16 ,new System.Drawing.Size(1366,768) },
            {17 ,new System.Drawing.Size(1366,768) },
            {18 ,new System.Drawing.Size(1400,1050) },
            {19 ,new System.Drawing.Size(1400,1050) },
            {20 ,new System.Drawing.Size(1600,1200) },
            {21 ,new System.Drawing.Size(1600,1200) },
            {22 ,new System.Drawing.Size(1680,1050) },
            {23 ,new System.Drawing.Size(1920,1080) },
            {24 ,new System.Drawing.Size(1920,1200) },
            {25 , new System.Drawing.Size(640,480) },
            {26 ,new System.Drawing.Size(720,576) },
            {27 ,new System.Drawing.Size(1280,720) },
            {28 , new System.Drawing.Size(1280,720) },
            {29 ,new System.Drawing.Size(1920,1080) },
            {30 ,new System.Drawing.Size(1920,1080)},
            {31 , new System.Drawing.Size(1920,1080)},
            {32 ,new System.Drawing.Size(1920,1080) },
            {33 ,new System.Drawing.Size(640,480) },
            {34 ,new System.Drawing.Size(1280,720) },
            {35 ,new System.Drawing.Size(1920,1080) },
            {36 ,new System.Drawing.Size(1920,1080) },
            {37 ,new System.Drawing.Size(1920,1080) },
            {38 ,new System.Drawing.Size(1920,1080) },
            {96 , System.Drawing.Size.Empty },
            {97 ,System.Drawing.Size.Empty },
            {98 ,System.Drawing.Size.Empty },
            {99 ,System.Drawing.Size.Empty }
        };

        /// <summary>
        /// Get the full list of the resolution presentation 
        /// </summary>
        /// <param name="myList"> List by reference </param> 
        public static void GetListOfResolutions(ref List<string> myList)
        {
            myList = new List<string>();
            // ToList copies the values into a new list, and that list replaces the caller's
            // variable through the ref parameter. Values enumerate in the same order as Keys, so
            // list position i pairs with GetIndexFromLine(i).
            myList = indexToPresentation.Values.ToList();
        }

        /// <summary>
        /// Get index  value from list line
        /// </summary>
        /// <param name="line"> line number in array from 0</param>
        /// <returns>index parameter from dictionary or -1</returns>
        public static int GetIndexFromLine(int line)
        {
            // ElementAt throws ArgumentOutOfRangeException when line is negative or not below the
            // entry count. That exception is swallowed, and the method falls through to -1.
            try
            {
                return indexToPresentation.Keys.ElementAt(line);
            }
            catch (Exception)
            {

            }
            return -1;

        }

        public static int GetLineFromIndex(int index)
        {
            try
            {
                for (int i = 0; i < indexToPresentation.Keys.Count; i++)
                {
                    if (indexToPresentation.Keys.ElementAt(i) == index)
                    {
                        return i;
                    }
                }
            }
            catch (Exception)
            {

            }
            return -1;
        }

        public static string GetStringFromIndex(int index)
        {
            string outString = string.Empty;
            // TryGetValue sets outString to null when the key is missing, so the explicit
            // string.Empty below keeps callers from receiving null.
            if (indexToPresentation.TryGetValue(index, out outString))
            {
                return outString;
            }
            return string.Empty;

        }

        /// <summary>
        /// return Size Structure
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Size GetSizeFromIndex(int index)
        {
            // On a miss, TryGetValue overwrites sizeOut with default(Size), which is also 0x0.
            // Both return paths therefore agree.
            Size sizeOut = new Size(0, 0);
            if (indexToWinSize.TryGetValue(index, out sizeOut))
            {
                // Indices 96–99 map to Size.Empty, so a custom entry returns the same 0x0 as an
                // unknown index; callers cannot tell the two apart by size.
                return sizeOut;
            }
            return sizeOut;

        }
        public static int GetIndexFromString(string resName)
        {
            try
            {
                // The match is case-sensitive and exact, so "1080p@60" finds 32 but "1080P@60"
                // does not. A null or unknown name makes FindKeyByValue throw
                // InvalidOperationException, which is caught here, giving -1.
                return FindKeyByValue(indexToPresentation, resName);
            }
            catch (Exception)
            {

            }
            return -1;

        }

        public static int GetIndexFromSize(Size size)
        {
            try
            {
                // Sizes repeat across keys, so the first key in enumeration order wins. For
                // example, 1920x1080 returns 0 (Native HDMI) rather than 23, and a 0x0 size
                // returns 96.
                return FindKeyByValue(indexToWinSize, size);
            }
            catch (Exception)
            {

            }
            return -1;

        }

        /// <summary>
        /// Returns the first key holding the value; throws when there is none
        /// </summary>
        internal static TKey FindKeyByValue<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TValue value)
        {
            // First stops at the earliest pair in enumeration order whose value is equal, which is
            // why duplicate values resolve to the lowest listed key. Callers depend on the
            // exception from First when nothing matches and convert it to -1.
            return dictionary.First(pair => pair.Value.Equals(value)).Key;
        }
    }
}

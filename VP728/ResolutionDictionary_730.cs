/*
 * Maps numeric resolution indices to display names and window sizes using two static tables keyed
 * by the same 44 indices (0–39 and 96–99). Callers can move between a list position, an index, a
 * name and a size. A position is an entry's place in the name table's enumeration, the same order
 * GetListOfResolutions hands out. Failed lookups come back as -1, an empty string or a 0x0 size
 * rather than as exceptions.
 */
namespace Teltavex
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;

	public static partial class ResolutionDictionary_730
	{
		/// <summary>
		/// Replaces whatever list the caller passed with a new list of every name, in the name
		/// table's enumeration order, so list position i lines up with GetIndexFromLine(i).
		/// </summary>
		public static void GetListOfResolutions(ref List<string> myList)
		{
			myList = new List<string>();
			myList = indexToPresentation.Values.ToList();
		}
        /// <summary>
        /// Turns a list position back into its index. For example, position 40 gives 96, because
        /// indices 0–39 fill positions 0–39. A position below 0 or above 43 makes ElementAt throw,
        /// and that is returned as -1.
        /// </summary>
        public static int GetIndexFromLine(int line)
        {
            try
            {
                return indexToPresentation.Keys.ElementAt(line);
            }
            catch (Exception e)
            {
            }
            return -1;
        }
        /// <summary>
        /// Scans positions in order until the key equals the index, so index 96 gives 40. An index
        /// not in the table gives -1.
        /// </summary>
        public static int GetLineFromIndex(int index)
        {
            try
            {
                for (int i = 0; i < indexToPresentation.Keys.Count; i++)
                {
                    if(indexToPresentation.Keys.ElementAt(i) == index)
                        return i;
                }
            }
            catch (Exception e)
            {
            }
            return -1;
        }

        /// <summary>
        /// An unknown index gives an empty string.
        /// </summary>
        public static string GetStringFromIndex(int index)
		{
			string resName = String.Empty;
			if (indexToPresentation.TryGetValue(index, out resName))
			{
				return resName;
			}
			return String.Empty;
		}

		/// <summary>
		/// TryGetValue sets size to 0x0 when it misses, so an unknown index and a Custom entry both
		/// come back as 0x0.
		/// </summary>
		public static Size GetSizeFromIndex(int index)
		{
			Size size = new Size(0,0);
			if (indexToWinSize.TryGetValue(index, out size))
			{
				return size;
			}
			return size;
		}

		/// <summary>
		/// Any exception from the shared helper becomes -1.
		/// </summary>
		public static int GetIndexFromString(String resName)
		{
            try
            {
                return FindKeyByValue<int, string>(indexToPresentation, resName);
            }
            catch (Exception e)
            {
            }
            return -1;
        }

        /// <summary>
        /// Many indices share one size; 1920x1080 alone sits under 0, 23, 29–33 and 36–39. A size
        /// therefore does not pick out a single entry, and any exception from the helper becomes
        /// -1.
        /// </summary>
        public static int GetIndexFromSize(Size size)
        {
            try
            {
                return FindKeyByValue<int, Size>(indexToWinSize, size);
            }
            catch (Exception e)
            {
            }
            return -1;
        }

		/// <summary>
		/// Keys here must match indexToWinSize key for key, because callers use one index for both
		/// tables.
		/// </summary>
		static Dictionary<int, string> indexToPresentation = new Dictionary<int, string>
		{
		  {  0, "Native HDMI"    },
		  {  1, "640x480@60"   },
		  {  2, "640x480@75"   },
		  {  3, "800x600@50"   },
		  {  4, "800x600@60"   },
          {  5, "800x600@75"   },
		  {  6, "1024x768@50"  },
		  {  7, "1024x768@60"  },
		  {  8, "1024x768@75"  },
		  {  9, "1280x768@50"  },
		  { 10, "1280x768@60"  },
		  { 11, "1280x720@60"  },
          { 12, "1280x800@60"  },
		  { 13, "1280x1024@50" },
		  { 14, "1280x1024@60" },
		  { 15, "1280x1024@75" },
		  { 16, "1366x768@50"  },
		  { 17, "1366x768@60"  },
		  { 18, "1400x1050@50" },
		  { 19, "1400x1050@60" },
		  { 20, "1600x1200@50" },
		  { 21, "1600x1200@60" },
		  { 22, "1680x1050@60" },
		  { 23, "1920x1080@60" },
		  { 24, "1920x1200@60" },
		  { 25, "480p@60" },
          { 26, "576p60" },
		  { 27, "720p50" },
		  { 28, "720p60" },
		  { 29, "1080i@50" },
		  { 30, "1080i@60" },
		  { 31, "1080p@50" },
		  { 32, "1080p@60" },
          { 33, "1080p@24" },
          { 34, "480P@59.94" },
          { 35, "720P@59.94" },
		  { 36, "1080i@59.94" },
		  { 37, "1080P@23.98" },
		  { 38, "1080P@29.97" },
		  { 39, "1080P@59.94" },
		  { 96, "Custom 1"         },
		  { 97, "Custom 2"         },
		  { 98, "Custom 3"         },
		  { 99, "Custom 4"         },
		};

		/// <summary>
		/// The Custom entries 96–99 carry no size and are stored as 0x0.
		/// </summary>
		static Dictionary<int, Size> indexToWinSize = new Dictionary<int, Size>
		{
		  {  0, new Size(1920, 1080) },
		  {  1, new Size(640,  480)  },
		  {  2, new Size(640,  480)  },
		  {  3, new Size(800,  600)  },
		  {  4, new Size(800,  600)  },
          {  5, new Size(800,  600)  },
		  {  6, new Size(1024, 768)  },
		  {  7, new Size(1024, 768)  },
		  {  8, new Size(1024, 768)  },
		  {  9, new Size(1280, 768)  },
		  { 10, new Size(1280, 768)  },
		  { 11, new Size(1280, 720)  },
          { 12, new Size(1280, 800)  },
		  { 13, new Size(1280, 1024) },
		  { 14, new Size(1280, 1024) },
		  { 15, new Size(1280, 1024) },
		  { 16, new Size(1366, 768)  },
		  { 17, new Size(1366, 768)  },
		  { 18, new Size(1400, 1050) },
		  { 19, new Size(1400, 1050) },
		  { 20, new Size(1600, 1200) },
		  { 21, new Size(1600, 1200) },
		  { 22, new Size(1680, 1050) },
		  { 23, new Size(1920, 1080) },
		  { 24, new Size(1920, 1200) },
		  { 25, new Size(640,  480)  },
          { 26, new Size(720, 576)   },
		  { 27, new Size(1280, 720) },
		  { 28, new Size(1280, 720) },
		  { 29, new Size(1920, 1080) },
		  { 30, new Size(1920, 1080) },
		  { 31, new Size(1920, 1080) },
		  { 32, new Size(1920, 1080) },
          { 33, new Size(1920, 1080) },
          { 34, new Size(640, 480)   },
          { 35, new Size(1280, 720)  },
		  { 36, new Size(1920, 1080) },
		  { 37, new Size(1920, 1080) },
		  { 38, new Size(1920, 1080) },
		  { 39, new Size(1920, 1080) },
		  { 96, new Size(0,  0)   },
		  { 97, new Size(0,  0)   },
		  { 98, new Size(0,  0)   },
		  { 99, new Size(0,  0)   }
		};

		/// <summary>
		/// Hands the search to the shared ResolutionDictionary helper so that both reverse lookups
		/// go through one routine.
		/// </summary>
		private static TKey FindKeyByValue<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TValue value)
		{
			return ResolutionDictionary.FindKeyByValue(dictionary, value);
		}
	}
}

namespace Teltavex
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Class holds the device settings it can be serialized to an XML file.
    /// </summary>
    [Serializable]
    public class DeviceSetup
    {
        /// <summary>
        /// Class that holds the window settings.
        /// </summary>
        public class Window
        {
            /// <summary>
            /// Index.
            /// </summary>
            public int Index;

            /// <summary>
            /// User defined label.
            /// </summary>
            public string Label;

            /// <summary>
            /// Size in percentage values
            /// </summary>
            public Size Size;

            /// <summary>
            /// Posiiton in percentage values.
            /// </summary>
            public Point Position;

            /// <summary>
            /// Input index. Values 0 - inputs count.
            /// </summary>
            public int Input;

            /// <summary>
            /// Freeze state of the window.
            /// </summary>
            public bool Freeze;

            /// <summary>
            /// Blank state of the window.
            /// </summary>
            public bool Blank;

            /// <summary>
            /// Creates a windows instance with default properties.
            /// </summary>
            public Window()
            {
            }

            /// <summary>
            /// Creates a windows instance with default properties.
            /// </summary>
            public Window(int index, string label, Size size, Point position, int input)
            {
                // Freeze and Blank are not set here and start as false.
                this.Index = index;
                this.Label = label;
                this.Size = size;
                this.Position = position;
                this.Input = input;
            }
        }

        /// <summary>
        /// Class that holds the input settings.
        /// </summary>
        public class Input
        {
            /// <summary>
            /// Index.
            /// </summary>
            public int Index;

            /// <summary>
            /// User defined label.
            /// </summary>
            public string Label = string.Empty;

            /// <summary>
            /// Information to be displayed for the source. If empty nothing will be displayed.
            /// </summary>
            public string Info = string.Empty;

            /// <summary>
            /// Full path to the icon file. Should be a valid bitmap.
            /// </summary>
            public string IconFileName = string.Empty;

            /// <summary>
            /// Creates an instance with default properties.
            /// </summary>
            public Input()
            {
            }

            /// <summary>
            /// Creates an instance with default properties.
            /// </summary>
            public Input(int index, string label, string iconFileName)
            {
                // Info is not set here and keeps its empty-string default. A null label or icon
                // name passed in replaces the empty defaults with null.
                this.Index = index;
                this.Label = label;
                this.IconFileName = iconFileName;
            }
        }

        #region Fields
        /// <summary>
        /// XmlSerializer writes each public field as an element named after the field. Renaming a
        /// field means files saved earlier no longer fill it, and it keeps its default.
        /// </summary>
        public int OutputResolutionIndex;
        public int ActiveWindow;
        public int HDMIType;
        public int FrameLock;
        public int AutoImage;
        public int SwitchingMode;
        public int HDCPSetting;
        public int BlankMute;
        public int FreezeMute;
        public int PanelLock;
        public int PanelLockSave;
        public int PanelLockInput;
        public bool is730;

        #region Audio
        public bool Audio_Mute;
        #endregion

        public bool Projector_Reset;

        /// <summary>
        /// List of windows.
        /// </summary>
        public List<Window> Windows = new List<Window>();

        /// <summary>
        /// List of inputs.
        /// </summary>
        public List<Input> Inputs = new List<Input>();
        /// <summary>
        /// OutputResolution and OutputResolutionDetails are separate values. Nothing here keeps
        /// their width and height in step.
        /// </summary>
        public Size OutputResolution = new System.Drawing.Size(1280, 720);
        [NonSerialized]
        public string[] OutputResolutionDetails = new string[] { "0", "0", "1280", "720", "P", "60000" };
        public PIPType PipType = PIPType.NONE;
        public Point PipPosition = new Point(-1, -1);
        public Size PipSize = new Size(-1, -1);

        #region Basic Settings
        /// <summary>
        /// Each parameter starts at ParamValue.UNINITIALIZED, cast to int so it is stored as a
        /// plain number. A value that is never set is saved and reloaded as that marker.
        /// </summary>
        public int Logo = (int)ParamValue.UNINITIALIZED;
        public int BackgroundColor = (int)ParamValue.UNINITIALIZED;
        public int BlankColor = (int)ParamValue.UNINITIALIZED;
        public int[] ResolutionModeSet = new int[3];
        #endregion

        #region Image
        public int Image_Brightness = (int)ParamValue.UNINITIALIZED;
        public int Image_Contrast = (int)ParamValue.UNINITIALIZED;
        public int Image_Color = (int)ParamValue.UNINITIALIZED;
        public int Image_Hue = (int)ParamValue.UNINITIALIZED;
        public int Image_Sharp = (int)ParamValue.UNINITIALIZED;
        public int Image_NR_Mosquito = (int)ParamValue.UNINITIALIZED;
        public int Image_NR_Temporal = (int)ParamValue.UNINITIALIZED;
        public int Image_NR_Block = (int)ParamValue.UNINITIALIZED;
        public int Image_FilmMode = (int)ParamValue.UNINITIALIZED;
        public int Image_Gamma = (int)ParamValue.UNINITIALIZED;
        public int Image_DetailEnhance = (int)ParamValue.UNINITIALIZED;
        public int Image_LumaEnhance = (int)ParamValue.UNINITIALIZED;
        public int Image_ChromaEnhance = (int)ParamValue.UNINITIALIZED;
        #endregion

        #region Audio
        public int Audio_InputVolume = (int)ParamValue.UNINITIALIZED;
        public int Audio_OutputVolume = (int)ParamValue.UNINITIALIZED;
        public int Audio_Bass = (int)ParamValue.UNINITIALIZED;
        public int Audio_Treble = (int)ParamValue.UNINITIALIZED;
        public int Audio_Balance = (int)ParamValue.UNINITIALIZED;
        public int Audio_Type = (int)ParamValue.UNINITIALIZED;
        public int Audio_Loudness = (int)ParamValue.UNINITIALIZED;
        public int Audio_Delay = (int)ParamValue.UNINITIALIZED;
        public int Audio_UserDelay = (int)ParamValue.UNINITIALIZED;
        public int Audio_USB = (int)ParamValue.UNINITIALIZED;
        public int Audio_HDMI1 = (int)ParamValue.UNINITIALIZED;
        public int Audio_HDMI2 = (int)ParamValue.UNINITIALIZED;
        #endregion

        #region Inputs
        public int Input1_SourceType = (int)ParamValue.UNINITIALIZED;
        public int Input2_SourceType = (int)ParamValue.UNINITIALIZED;
        public int Input3_SourceType = (int)ParamValue.UNINITIALIZED;
        public int Input4_SourceType = (int)ParamValue.UNINITIALIZED;
        public int PC1_SourceType = (int)ParamValue.UNINITIALIZED;
        public int PC2_SourceType = (int)ParamValue.UNINITIALIZED;
        public int PC3_SourceType = (int)ParamValue.UNINITIALIZED;
        public int PC4_SourceType = (int)ParamValue.UNINITIALIZED;
        public int Input_ImageName = (int)ParamValue.UNINITIALIZED;
        public int Input_ColorFormat = (int)ParamValue.UNINITIALIZED;
        public int Input_VideoStandard = (int)ParamValue.UNINITIALIZED;
        public int Input_HPosition = (int)ParamValue.UNINITIALIZED;
        public int Input_VPosition = (int)ParamValue.UNINITIALIZED;
        public int Input_Frequency = (int)ParamValue.UNINITIALIZED;
        public int Input_Phase = (int)ParamValue.UNINITIALIZED;
        public int Input_AutoImage = (int)ParamValue.UNINITIALIZED;
        public int Input_Slideshow = (int)ParamValue.UNINITIALIZED;
        public int Input_HDMI1Switch = (int)ParamValue.UNINITIALIZED;
        public int Input_HDMI2Switch = (int)ParamValue.UNINITIALIZED;
        public int Input_HDMI1_HDCP = (int)ParamValue.UNINITIALIZED;
        public int Input_HDMI2_HDCP = (int)ParamValue.UNINITIALIZED;
        #endregion

        #region Projector
        public int Projector_Type = (int)ParamValue.UNINITIALIZED;
        public int Projector_Location = (int)ParamValue.UNINITIALIZED;
        public int Projector_VKeystone = (int)ParamValue.UNINITIALIZED;
        public int Projector_HKeystone = (int)ParamValue.UNINITIALIZED;
        public int Projector_Rotation = (int)ParamValue.UNINITIALIZED;
        public int Projector_Pincushion = (int)ParamValue.UNINITIALIZED;
        public int Projector_Diagonal_TLX = (int)ParamValue.UNINITIALIZED;
        public int Projector_Diagonal_TLY = (int)ParamValue.UNINITIALIZED;
        public int Projector_Diagonal_TRX = (int)ParamValue.UNINITIALIZED;
        public int Projector_Diagonal_TRY = (int)ParamValue.UNINITIALIZED;
        public int Projector_Diagonal_BLX = (int)ParamValue.UNINITIALIZED;
        public int Projector_Diagonal_BLY = (int)ParamValue.UNINITIALIZED;
        public int Projector_Diagonal_BRX = (int)ParamValue.UNINITIALIZED;
        public int Projector_Diagonal_BRY = (int)ParamValue.UNINITIALIZED;
        #endregion

        #region Zoom
        public int AspectRatio = (int)ParamValue.UNINITIALIZED;
        public int H_Pan = (int)ParamValue.UNINITIALIZED;
        public int V_Pan = (int)ParamValue.UNINITIALIZED;
        public int H_Zoom = (int)ParamValue.UNINITIALIZED;
        public int V_Zoom = (int)ParamValue.UNINITIALIZED;
        public int Zoom = (int)ParamValue.UNINITIALIZED;
        public int CustomZoom = (int)ParamValue.UNINITIALIZED;
        public int Zoom_H_Pan = (int)ParamValue.UNINITIALIZED;
        public int Zoom_V_Pan = (int)ParamValue.UNINITIALIZED;
        #endregion

        #endregion Fields

        /// <summary>
        /// Default constructor. Doesn't add windows or inputs to the lists.
        /// </summary>
        public DeviceSetup()
        {
        }

        /// <summary>
        /// Creates a device setup with initial default parameters.
        /// </summary>
        public DeviceSetup(int numWindows)
        {
            int i;
            // Zero or a negative count leaves both lists empty. For each window an input is also
            // added, so both lists end up the same length.
            for (i = 0; i < numWindows; i++)
            {
                // Window i shows input i. For example, numWindows = 2 gives windows with Index 1
                // and 2 and Input 0 and 1, so Input is 0-based while Index is 1-based.
                this.Windows.Add(new Window(i + 1, "Label " + (i + 1).ToString(), new Size(50, 50), new Point(0, 0), i));
                this.Inputs.Add(new Input(i + 1, "Label " + (i + 1).ToString(), "kramerLogo.rsc"));
            }
        }

        public DeviceSetup(int numWindows, int numInputs)
        {
            int i;
            for (i = 0; i < numWindows; i++)
            {
                this.Windows.Add(new Window(i + 1, "Label " + (i + 1).ToString(), new Size(50, 50), new Point(0, 0), i));
            }
            // Inputs are numbered separately from the windows, so numInputs can be larger or
            // smaller than numWindows.
            for (i = 0; i < numInputs; i++)
            {
                this.Inputs.Add(new Input(i + 1, "Label " + (i + 1).ToString(), "kramerLogo.rsc"));
            }
        }

        /// <summary>
        /// Returns the window index for the specified input.
        /// </summary>
        public int GetWindowForInput(int inputindex)
        {
            for (int i = 0; i < this.Windows.Count; i++)
            {
                if (this.Windows[i].Input == inputindex)
                {
                    // This is the position in Windows, counted from 0, not the window's Index
                    // field, which counts from 1. Only the first window showing the input is
                    // reported.
                    return i;
                }
            }
            // -500 marks "no window shows this input". Callers must test for it before using the
            // result as a list position.
            return -500;
        }

        /// <summary>
        /// Method to create an XML file.
        /// </summary>
        /// <param name="filename">The path and name of the file to be created.</param>
        /// <param name="xml">DeviceSetup instance that will be serialized.</param>
        public static string CreateXml(string filename, DeviceSetup xml)
        {
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(DeviceSetup));
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter xmlTextWriter = new StreamWriter(memoryStream);
                ser.Serialize(xmlTextWriter, xml);
                // The file is written only after serialization has finished, so if Serialize
                // throws, an existing file at that path is left as it was rather than truncated.
                File.WriteAllBytes(filename, memoryStream.ToArray());
                xmlTextWriter.Close();
            }
            catch (Exception e)
            {
                // Failures are not rethrown. Callers get the exception message, and anything other
                // than "OK" means the save did not happen.
                return e.Message;
            }
            return "OK";
        }

        /// <summary>
        /// Method to read an XML file.
        /// </summary>
        /// <param name="filename">The path and name of the file to be read.</param>
        /// <param name="device">DeviceSetup instance that will filled with the file data.</param>
        public static string ReadXml(string filename, ref DeviceSetup device)
        {
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(DeviceSetup));
                XmlReaderSettings settings = new XmlReaderSettings();
                // A file that contains a DOCTYPE makes the reader throw, and that ends up as the
                // returned message. With no resolver, no external entity or schema is fetched
                // while reading.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (FileStream fs = new FileStream(filename, System.IO.FileMode.Open, FileAccess.Read))
                using (XmlReader reader = XmlReader.Create(fs, settings))
                {
                    // The ref argument is assigned only when deserialization succeeds. On any
                    // error the caller's existing instance is kept.
                    device = (DeviceSetup)ser.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                // A missing file, a locked file or malformed XML all come back here as a message
                // string instead of an exception.
                return e.Message;
            }
            return "OK";
        }
    }
}

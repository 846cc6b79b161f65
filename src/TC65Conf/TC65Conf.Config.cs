/*
 * Holds the application's saved settings, such as window size, position and state, the start
 * folder, a remote password and the device list, as one XML-serialized object shared through
 * Instance. Instance loads it lazily under a lock from TC65Conf.cfg in the program folder, Reload
 * drops it so the next access reads the file again, and Save writes it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace TC65Conf
{
    public class Config
    {
        private static readonly Object lockFlag = new Object();
        private static Config instance = null;
        [XmlIgnore]
        public static Config Instance
        {
            get
            {
                lock (lockFlag)
                {
                    if (instance == null)
                    {
                        try
                        {
                            using (FileStream stream = new FileStream(getConfName(), FileMode.Open, FileAccess.Read))
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(Config));
                                instance = (Config)serializer.Deserialize(stream);
                            }
                            if(instance.devList!=null)
                            {
                                for (int i = 0; i < instance.devList.Count; i++)
                                {
                                    // Each deserialized device is replaced by what
                                    // Convertor.sDevice2Connection returns for it.
                                    instance.devList[i] = Convertor.sDevice2Connection(instance.devList[i]);
                                }
                            }
                        }
                        catch
                        {
                            // Any failure, whether a missing file, bad XML or a throwing
                            // conversion, falls back to the defaults below instead of throwing.
                            instance = new Config();
                        }
                    }
                    return instance;
                }
            }
        }

        public static void Reload()
        {
            instance = null;
        }

        public void Save()
        {
            using (Stream stream = new FileStream(getConfName(), FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Config));
                // Serializes the shared instance rather than necessarily this object, and
                // FileMode.Create replaces any existing file.
                serializer.Serialize(stream, instance);
            }
        }

        private static String getConfName()
        {
            return Application.StartupPath + @"\TC65Conf.cfg";
        }

        public Size wSize = new Size(993, 577);
        public Point wPoint = new Point(100, 100);
        public string initDir = "";        
        public string remotePassword = "111111";

        public System.Windows.Forms.FormWindowState wState;
        public List<sDevice> devList = new List<sDevice>();
        
        public int tabid;
        public int logPanH;
        public int conid;
        public int devid;
    }
}

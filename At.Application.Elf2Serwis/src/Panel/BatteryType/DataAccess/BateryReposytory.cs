/*
 * Reads the battery list from Batteries.xml in the application's Files folder and turns each
 * Battery element into a BatteryTypeModel. It returns null when there is no usable file, and the
 * caller turns null into an empty list.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Manager;

namespace At.Application.Elf2Serwis.Panel.BatteryType.DataAccess
{
    public class BateryReposytory
    {
        /// <summary>
        /// Get bateryes from xml file
        /// </summary>
        /// <returns>List of batterys</returns>
        public static IEnumerable<BatteryTypeModel> LoadBaterys()
        {
            var path = ApplicationManager.Current.ApplicatioContentPath + "\\Files\\Batteries.xml";
            if (!File.Exists(path)) { return null; }

            XDocument xDoc;
            try
            {
                xDoc = XDocument.Load(path);
            }
            catch (Exception)
            {
                xDoc = null;
            }
            
            if (xDoc == null) return null;

            // This query runs outside the try, so a missing Batteries root or a missing child
            // element throws here. Each number is read as an int and then narrowed to a byte or
            // ushort.
            var batteryList = from x in xDoc.Element("Batteries").Elements("Battery")
                                  select BatteryTypeModel.CreateBatteryTypeModel(
                                      (string)x.Element("Name"),
                                      (byte)(int)x.Element("BatteryType"),
                                      (ushort)(int)x.Element("LowBatteryVoltageThreshold"),
                                      (ushort)(int)x.Element("WorkTimeLimit"));
            // ToList runs the query once, so the file is read here rather than on every
            // enumeration.
            return batteryList.ToList();

        }
    }
}

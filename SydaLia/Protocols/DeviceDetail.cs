/*
 * Holds one device setting's name and get/set request and response strings. They are copied from a
 * protocol XML command only when that command's Id equals this detail's Id.
 */
using System;

namespace SydaLia.Protocols
{
    public class DeviceDetail
    {
        public string GroupId = string.Empty;
        public string Id = string.Empty;
        public string Name = string.Empty;
        public string GetRequest = string.Empty;
        public string GetResponse = string.Empty;
        public string SetRequest = string.Empty;
        public string SetResponse = string.Empty;
        public string Value = string.Empty;

        public bool Editable = false;

        public DeviceDetail(string id)
        {
            Id = id;
        }

        public void DeviceDetailFromXmlCommand(ProtocolXmlFile.Command command)
        {
            if (command == null) return;
            if (command.Id.Equals(this.Id))
            {
                GroupId = command.GroupId;
                Name = command.Name;
                GetRequest = command.Get.Request;
                GetResponse = command.Get.Response;
                SetRequest = command.Set.Request;
                SetResponse = command.Set.Response;
                // A setting becomes editable only when the XML gives it a non-empty set request;
                // Value is left untouched here.
                if (SetRequest.Length > 0)
                {
                    Editable = true;
                }
            }
        }
    }
}

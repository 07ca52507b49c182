/*
 * Holds no data; its only member is a parameterless constructor that calls the object base
 * constructor.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;
using AT.Protocols.Pt012018.Enums;
using System.Xml.Serialization;

namespace At.Application.Elf2Serwis.Models
{
    public class GlobalRegistryModel
    {

        public GlobalRegistryModel() : base() { }


       
    }
}

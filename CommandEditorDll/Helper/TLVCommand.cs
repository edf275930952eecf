/*
 * Holds the short tag numbers that label TLV fields for commands, each written in decimal with its
 * hex form beside it.
 */
using CommandEditorDll.Model;
using System.Security.Cryptography.X509Certificates;

namespace CommandEditorDll.Helper
{
    public static class TlvCommand
    {
        /// <summary>
        /// Administration and command fields share the 0x6C high byte and run from 0x6C01 to 0x6C0A
        /// in order.
        /// </summary>
        public const short ADMINISTRATION_VER = 27649; //  0x6C01
        public const short ADMINISTRATION_HEADER = 27650; // 0x6C02
        public const short COMMAND_DATA = 27651; // 0x6C03
        public const short MIN_DATE_AND_TIME = 27652; // 0x6C04
        public const short MAX_DATE_AND_TIME = 27653; // 0x6C05
        public const short USER_NAME = 27654; // 0x6C06
        public const short PLATFORM_CODE = 27655; // 0x6C07
        public const short COMMAND_VER = 27656; // 0x6C08
        public const short COMMAND_NAME = 27657; // 0x6C09
        public const short AUTHENTICATION_BLOB = 27658; // 0x6C0A 

        /// <summary>
        /// The remaining tags share the 0x7B high byte, with gaps between their low bytes.
        /// </summary>
        public const short COMMAND_USER_NAME = 31489; // 0x7B01

        public const short DATA = 31493; // 0x7B05
        public const short KEY = 31501; // 0x7B0D

        public const short FACTOR_DECLARATION_NAME = 31508; // 0x7B14
        public const short DATA_SIGNATURE = 31509; // 0x7B15
    }
}

/*
 * Builds the unenroll payload: the chosen factor's declaration name, the user's SID and optional
 * data, encoded as TLV. The factor catalogue is a set of static FactorModel objects created on
 * first access; the Bluetooth and fingerprint entries are marked ambiguous and linked to a
 * protected twin. ToTLV emits one record for the chosen factor and, for an ambiguous one, a second
 * record for its twin, which AdministrationCommand turns into a second message.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using AuthenticateProfileEditor.Helper;
using System.Xml.Serialization;
using IntelPolicyUICommons.Models;

namespace CommandEditorDll.Model
{
    public class UnEnrollCommand : Command
    {
        private FactorModel factor;
        private User userName;
        private byte[] data;

        /// <summary>
        /// Backing fields for the lazily created catalogue entries; each is built on first read and
        /// then reused for the life of the process.
        /// </summary>
        private static FactorModel pbt = null, sbt = null, pfp = null, sfp=null,face = null,ptd=null,psc=null;
        private static FactorModel PBT {
            get
            {
                if (pbt == null)
                {
                    pbt = new FactorModel { FactorDeclarationName = "SecureBT", FactorDisplayName = "Protected Bluetooth Proximity" };
                }
                return pbt;
            }
        }
        
        private static FactorModel SBT
        {
            get
            {
                if (sbt == null)
                {
                    // Reading PBT here creates the twin first if needed, so SBT.TwinFactor is set
                    // from the start.
                    sbt = new FactorModel { FactorDeclarationName = "SoftBT", FactorDisplayName = "Bluetooth Proximity", IsAmbiguous = true, TwinFactor = PBT };
                }
                return sbt;
            }
        }
        private static FactorModel PFP
        {
            get
            {
                if (pfp == null)
                {
                    pfp = new FactorModel { FactorDeclarationName = "SecureFP", FactorDisplayName = "Protected Fingerprint" };
                }
                return pfp;
            }
        }
       
        private static FactorModel SFP
        {
            get
            {
                if (sfp == null)
                {
                    // Same twin link as SBT: choosing Fingerprint also unenrolls Protected
                    // Fingerprint.
                    sfp = new FactorModel { FactorDeclarationName = "SoftFP", FactorDisplayName = "Fingerprint", IsAmbiguous = true, TwinFactor = PFP };
                }
                return sfp;
            }
        }
        
        private static FactorModel FACE
        {
            get
            {
                if (face == null)
                {
                    face = new FactorModel { FactorDeclarationName = "Face", FactorDisplayName = "Face Recognition" };
                }
                return face;
            }
        }
        
        private static FactorModel PTD
        {
            get
            {
                if (ptd == null)
                {
                    ptd = new FactorModel { FactorDeclarationName = "PtdFactor_Decl", FactorDisplayName = "Protected PIN" };
                }
                return ptd;
            }
        }
        
        private static FactorModel PSC
        {
            get
            {
                if (psc == null)
                {
                    psc = new FactorModel { FactorDeclarationName = "PhysicalSmartcard", FactorDisplayName = "Physical Smartcard" };
                }
                return psc;
            }
        }

        public override string CommandName
        {
            get
            {
                return "Unenroll";
            }
        }

        /// <summary>
        /// A new list on each read, but holding the same cached instances, so a factor chosen from
        /// one list is the same object found in a later one. PBT and PFP are not listed; they are
        /// reached only as twins.
        /// </summary>
        public static List<FactorModel> SupportedFactors
        {
            get
            {
                return new List<FactorModel>
                {
                    SBT,SFP,FACE,PTD,PSC
                };
            }
        }
        public FactorModel Factor
        {
            get
            {
                return factor;
            }
            set
            {
                factor = value;
            }
        }

        /// <summary>
        /// Set by AdministrationCommand to the shared User object; its UserSid is filled only after
        /// User.Validate succeeds.
        /// </summary>
        public User UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        public byte[] Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        public override List<byte[]> ToTLV()
        {
            List<byte[]> result = new List<byte[]>();
            TlvDictionary dictionary = new TlvDictionary();
            // Factor must be set before ToTLV; a null Factor throws a NullReferenceException here.
            dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND_UNENROLL_FACTOR_DECL, Factor.FactorDeclarationName);
            // Unlike the header, no empty-string fallback is applied, so an unvalidated user
            // passes a null SID to the dictionary.
            dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND_UNENROLL_USER, UserName.UserSid);
            if (Data != null)
            {
                dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND_UNENROLL_DATA, Data);
            }
            result.Add(dictionary.Dictionary);

            // Example: choosing "Bluetooth Proximity" gives two records, one for SoftBT and one
            // for SecureBT, both with the same user and data; a non-ambiguous factor such as Face
            // gives one.
            if (Factor.IsAmbiguous)
            {
                dictionary = new TlvDictionary();
                dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND_UNENROLL_FACTOR_DECL, Factor.TwinFactor.FactorDeclarationName);
                dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND_UNENROLL_USER, UserName.UserSid);
                if (Data != null)
                {
                    dictionary.AddToDictionary((short)Struct.TAG_ADMIN_PROVISION_AUTH_MSG_COMMAND_UNENROLL_DATA, Data);
                }
                result.Add(dictionary.Dictionary);
            }
            return result;
        }
    }
}

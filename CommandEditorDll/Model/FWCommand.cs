/*
 * Defines the XML envelope a signed command is sent in: a Management root with a version
 * attribute, holding FWCommand, which holds a Command element whose text is the base64 payload.
 * MainViewModel fills the Command text and serializes the Management node.
 */
using System;
using System.Xml.Serialization;

namespace CommandEditorDll.Model
{
    [Serializable]
    public class CommandFileModel
    {
        public ManagementNode Management { get; set; }
        public CommandFileModel()
        {
            Management = new ManagementNode();
        }
    }
    [Serializable]
    [XmlRoot(ElementName = "Management", DataType = "string", IsNullable = true, Namespace = "www.Intel.com")]
    public class ManagementNode
    {
        [XmlElement("FWCommand")]
        public FWCommand FWCommand { get; set; }

        [XmlAttribute("version")]
        public string PluginVersion  {
            get
            {
                return pluginVersion;
            }
            set
            {
                pluginVersion = value;
            }
        }
        private string pluginVersion;
        
        public ManagementNode()
        {
            FWCommand = new FWCommand();
            // The version attribute is the version of the assembly running this code, read when
            // the node is built.
            PluginVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
    
    
    [Serializable]
    public class FWCommand
    {
        [XmlElement("Command")]
        public CompiledCommand CompiledCommand { get; set; }
        public FWCommand()
        {
            CompiledCommand = new CompiledCommand();
        }
    }

    [Serializable]
    public class CompiledCommand
    {
        /// <summary>
        /// Every CompiledCommand starts with format="base64" and signed="true"; MainViewModel
        /// stores a base64 string of a signed block to match.
        /// </summary>
        public const string BASE64 = "base64";
        public const string TRUE = "true";
        [XmlAttribute("format")]
        public string Format { get; set; }
        [XmlAttribute("signed")]
        public string Signed { get; set; }

        /// <summary>
        /// Element text rather than an attribute; overwritten for each signed message before
        /// serializing.
        /// </summary>
        [XmlText]
        public string Command { get;set; }


        public CompiledCommand()
        {
            Format = BASE64;
            Signed = TRUE;
        }
    }
}

/*
 * Base for command payloads: each supplies its name and its own TLV records.
 */
using AuthenticateProfileEditor.Helper;
using System.Collections.Generic;

namespace CommandEditorDll.Model
{
    public abstract class Command: ITLVSerializer
    {
        public abstract List<byte[]> ToTLV();
        public abstract string CommandName { get;}
    }
}

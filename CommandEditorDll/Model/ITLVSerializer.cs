/*
 * Contract for models that return their contents as TLV byte arrays.
 */
using System.Collections.Generic;
namespace CommandEditorDll.Model
{
    interface ITLVSerializer
    {
        List<byte[]> ToTLV();
    }
}

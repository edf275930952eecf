/**
 * @description : refers to Encoding is Tag, Length, Value (also known as Tag, Length, Field)
 * In TLV, information is provided to the encoder as a series of encoding instructions. Each
 * encoding instruction comprises three data elements: Tag, Length, and Value. The Tag value
 * is used to identify the encoding instruction and the meaning of the Value data element. The
 * Length value is used to specify how many bytes are required for the Value data element.
 */

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AuthenticateProfileEditor.Helper
{
    [Serializable]
    public class TlvDictionary
    {
        public int _size;
        private byte[] _dictionary;

        public int Size { get => _size; private set => _size = value; }
        public byte[] Dictionary { get => _dictionary; private set => _dictionary = value; }

        public static byte[] mergeArrays(List<byte[]> arrays)
        {
            int combinedLength = 0;
            int destinationStart = 0;
            
            foreach (byte[] array in arrays)
            {
                if (array != null) { combinedLength = combinedLength + array.Length; }
                else { combinedLength = combinedLength + 0; }
            }

            byte[] combinedArrays = new byte[combinedLength];
            foreach (byte[] array in arrays)
            {
                if (array != null)
                {
                    Buffer.BlockCopy(array, 0, combinedArrays, destinationStart, array.Length);
                    destinationStart = destinationStart + array.Length; 
                }              
            }
            return combinedArrays;
        }

        public static byte[] Reverse(byte[] array)
        {
            int lenght = array.Length;
            byte[] reversedArray = new byte[lenght];
            for (int i = 0; i < lenght; i++)
            {
                reversedArray[i] = array[lenght - i - 1];
            }
            return reversedArray;
        }

        /// <summary>
        /// Convert string to be added into byte array value property
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] convertToByteArray(string value)
        {
            if (value != null)
            {
                return Encoding.UTF8.GetBytes(value);
            }
            else { return new byte[0]; }
        }

        /// <summary>
        /// Convert int to be added into byte array value property
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] convertToByteArray(int value)
        {
            // Reverse to conver it in Big-Endian format
            return Reverse(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Convert long to be added into byte array value property
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] convertToByteArray(long value)
        {
            byte[] val = BitConverter.GetBytes(value);
            if (int.MaxValue >= value && int.MinValue <= value)
            {
                return Reverse(val.Take(4).ToArray());
            }
            else
            {
                return Reverse(val);
            }

        }

        /// <summary>
        /// Convert short to be added into byte array value property
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] convertToByteArray(short value)
        {
            // Reverse to conver it in Big-Endian format
            return Reverse(BitConverter.GetBytes(value));
        }

        public static byte[] convertToByteArray(bool value)
        {
            // Added 3 zeros in the starting of 1 and 0 to make it 4 bytes
            return new byte[] { 0x00, 0x00, 0x00, Convert.ToByte(value) };
        }

        public static string convertToString(byte[] value)
        {
            if (value != null && value.Length > 0)
            {
                return Encoding.UTF8.GetString(value);
            }
            else { return ""; }
        }

        public static int convertToInt(byte[] value)
        {
            if (value != null && value.Length > 0)
            {
                return BitConverter.ToInt32(Reverse(value), 0);
            }
            else { throw new Exception("Invalid byte to Integer conversion"); }
        }

        public static long convertToLong(byte[] value)
        {
            if (value != null && value.Length > 0)
            {
                if (value.Length >= 8)
                {
                    value = Reverse(value);
                }
                else
                {
                    byte[] reversedArray = new byte[8];
                    for (int i = 0; i < reversedArray.Length; i++)
                    {
                        // The bytes above the value's own repeat its sign bit, as the 4-byte form
                        // of a long in int range is two's complement.
                        reversedArray[i] = i < value.Length ? value[value.Length - i - 1] : (byte)((value[0] & 0x80) != 0 ? 0xFF : 0);
                    }
                    value = reversedArray;
                }

                return BitConverter.ToInt64(value, 0);
            }
            else { throw new Exception("Invalid byte to Long conversion"); }
        }

        public static short convertToInt16(byte[] value)
        {
            if (value != null && value.Length > 0)
            {
                return BitConverter.ToInt16(Reverse(value), 0);
            }
            else { throw new Exception("Invalid byte to Integer 16 conversion"); }
        }

        public static bool convertToBool(byte[] value)
        { 
            if (value != null && value.Length > 0)
            {
                return BitConverter.ToBoolean(Reverse(value), 0);
            }
            else { throw new Exception("Invalid byte to Boolean conversion"); }
        }

        public static byte[] TlvSerializer(short tag, short length, byte[] value)
        {
            List<byte[]> bytes = new List<byte[]>();

            byte[] tag_bytes = convertToByteArray(tag);
            byte[] length_bytes = convertToByteArray(length);

            bytes.Add(tag_bytes);
            bytes.Add(length_bytes);
            bytes.Add(value);

            return mergeArrays(bytes);
        }

        /// <summary>
        /// Adds tlv to tlv dictionary in Big-Endian format
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="length"></param>
        /// <param name="value"></param>
        public void AddToDictionary(short tag, short length, byte[] value)
        {
            // 4 = 2 byteforTag + 2 byteforLength
            _size = _size + 4 + value.Length;

            byte[] serializedTLV = TlvSerializer(tag, length, value);

            List<byte[]> newTlvDictionary = new List<byte[]>();
            newTlvDictionary.Add(_dictionary);
            newTlvDictionary.Add(serializedTLV);
            _dictionary = mergeArrays(newTlvDictionary);

        }

        public void AddToDictionary(short tag, byte[] value)
        {
            if (value != null)
            {
                AddToDictionary(tag, Convert.ToInt16(value.Length), value);
            }
        }

        public void AddToDictionary(short tag, string value)
        {
            AddToDictionary(tag, convertToByteArray(value));
        }

        public void AddToDictionary(short tag, long value)
        {
            AddToDictionary(tag, convertToByteArray(value));
        }

        public void AddToDictionary(short tag, short value)
        {
            AddToDictionary(tag, convertToByteArray(value));
        }

        public void AddToDictionary(short tag, int value)
        {
            AddToDictionary(tag, convertToByteArray(value));
        }

        public void AddToDictionary(short tag, bool value)
        {
            AddToDictionary(tag, convertToByteArray(value));
        }

        public static List<byte[]> DeSerializeToTlvDictionary(byte[] SeralizedTlvDictionary, int index = 0)
        {
            bool lastIndex = false;

            List<byte[]> keysByte = new List<byte[]>();

            while (!lastIndex)
            {
                // Tag
                Int16 Tag = BitConverter.ToInt16(Reverse(new byte[] { SeralizedTlvDictionary[index], SeralizedTlvDictionary[index + 1] }), 0);

                // Length
                Int16 Length = BitConverter.ToInt16(Reverse(new byte[] { SeralizedTlvDictionary[index + 2], SeralizedTlvDictionary[index + 3] }), 0);

                // Value
                byte[] tlvValue = new byte[Length];
                int j = 0;
                index = index + 4;

                for (int i = index; i < index + Length; i++)
                {
                    tlvValue[j] = SeralizedTlvDictionary[i];
                    j++;
                }
                keysByte.Add(tlvValue);
                index += tlvValue.Length;

                // It reaches last of the byte array
                if (index == SeralizedTlvDictionary.Length)
                {
                    lastIndex = true;
                }
            }
            return keysByte;
        }

        public struct TagVsValue
        {
            public short Tag { get; set; }
            public byte[] Value { get; set; }

            public static TagVsValue Make(short tag, byte[] value) {
                return new TagVsValue() { Tag = tag, Value = value };
            }
        }

        public static List<TagVsValue> DeSerializeToTlvDictionaryWithTags(byte[] SeralizedTlvDictionary, int index = 0)
        {
            var res = new List<TagVsValue>();
            bool lastIndex = false;

            while (!lastIndex)
            {
                // Tag
                Int16 Tag = BitConverter.ToInt16(Reverse(new byte[] { SeralizedTlvDictionary[index], SeralizedTlvDictionary[index + 1] }), 0);

                // Length
                Int16 Length = BitConverter.ToInt16(Reverse(new byte[] { SeralizedTlvDictionary[index + 2], SeralizedTlvDictionary[index + 3] }), 0);

                // Value
                byte[] tlvValue = new byte[Length];
                int j = 0;
                index = index + 4;

                for (int i = index; i < index + Length; i++)
                {
                    tlvValue[j] = SeralizedTlvDictionary[i];
                    j++;
                }
                
                res.Add(TagVsValue.Make(Tag, tlvValue));
                index += tlvValue.Length;

                // It reaches last of the byte array
                if (index == SeralizedTlvDictionary.Length)
                {
                    lastIndex = true;
                }
            }
            return res;
        }
    }
}

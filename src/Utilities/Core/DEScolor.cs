/*
 * Turns a hex color string into a Unity Color, reading two hex digits per channel. A leading "#"
 * and then a leading "0x" are removed, so "#0xFF0000" is accepted too. Six digits give an opaque
 * color and eight give red, green, blue and alpha.
 */
using System;
using UnityEngine;

namespace landaRia.Utilities.Core
{
    public static class DEScolor
    {
        public static Color Parse(string hexstring)
        {
            if (hexstring.StartsWith("#"))
            {
                hexstring = hexstring.Substring(1);
            }

            if (hexstring.StartsWith("0x"))
            {
                hexstring = hexstring.Substring(2);
            }

            // Only the length is checked here; a character that is not a hex digit makes
            // byte.Parse throw instead.
            if (hexstring.Length != 6 && hexstring.Length != 8)
            {
                throw new Exception(string.Format("{0} is not a valid color string.",hexstring));
            }

            byte r = byte.Parse(hexstring.Substring(0,2), global::System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hexstring.Substring(2, 2), global::System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hexstring.Substring(4, 2), global::System.Globalization.NumberStyles.HexNumber);
            // For "FF8000" the alpha is 255, so the color is fully opaque orange.
            byte a = hexstring.Length == 6 ? (byte) 255 : byte.Parse(hexstring.Substring(6, 2), global::System.Globalization.NumberStyles.HexNumber);

            return new Color32(r,g,b,a);
        }
    }
}

/*
 * Turns a "Base64|version" string into a Key. The part before the bar is decoded into Data and the
 * part after becomes Version. Empty input, or any split other than two parts, gives null.
 */
using System;
using UMappe.Models;

namespace UMappe.Services.Marshaller
{
    public static class B64StringToKeyMarshaller
    {
        public static Key Marshall(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                string[] strArray = value.Split('|');
                if (strArray.Length == 2)
                {
                    Key key = new Key();
                    key.Data = Convert.FromBase64String(strArray[0]);
                    key.Version = strArray[1];
                    return key;
                }
            }

            return null;
        }
    }
}

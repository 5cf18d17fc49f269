/*
 * Serializes a key as Base64 of its data, then a pipe, then its version.
 */
using System;
using UMappe.Entities;
using UMappe.Models;

namespace UMappe.Services.Marshaller
{
    public static class KeyToB64StringMarshaller
    {
        public static string Marshall(Key key)
        {
            return Convert.ToBase64String(key.Data) + "|" + key.Version;
        }
    }
}

/*
 * Wraps a BSON ObjectId as a byte array. The constructor rejects null and any length other than
 * 12.
 */
using System;
using Newtonsoft.Json.Utilities;

namespace Newtonsoft.Json.Bson
{
    public class BsonObjectId
    {
        public byte[] Value { get; private set; }

        public BsonObjectId(byte[] value)
        {
            ValidationUtils.ArgumentNotNull(value, "value");

            if (value.Length != 12)
                throw new Exception("An ObjectId must be 12 bytes");

            // The caller's array is stored as given, so later changes to it show through Value.
            Value = value;
        }
    }
}

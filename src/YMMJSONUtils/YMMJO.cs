/*
 * Declares two enums: kinds of JSON values, and a float size of double or single.
 */
using System;
using System.Runtime.CompilerServices;

namespace YMMJSONUtils
{
    public enum JObjectKind
    {
        Object,
        Array,
        String,
        Number,
        Boolean,
        Null
    }

    public enum FloatSize
    {
        Double,
        Single,
    }
}

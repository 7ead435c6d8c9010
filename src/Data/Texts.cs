/*
 * Serializable type in the Data namespace that declares no fields or methods.
 */
using System;

namespace Data
{
    [Serializable]
    public class Texts
    {
        
    }
}

/*
 * Declares two outcome enums, ValidationResult and ReadResult, each holding Success or Failed.
 */
using System.Xml.Schema;
using EvmeVik.Utilities.ProgressBarUtils;
using EvmeVik.Utilities.Properties;

namespace EvmeVik.Utilities.XMLUtils
{
    public enum ValidationResult
    { 
        Success,
        Failed
    }

    public enum ReadResult
    { 
        Success,
        Failed
    }
}

/*
 * Static helpers that turn database field values into .NET types with a fallback default, and test
 * whether text parses as a number or date. Each converter catches any exception and returns the
 * type's default, so a stored default and a failed conversion look the same to callers.
 */
using System;

namespace Library
{
    public class Validator
    {
        /// <summary>
        /// Validates the requester's session.
        /// Assumes the value will be null if not valid.
        /// </summary>
        public static bool ValidSession(
            System.Web.SessionState.HttpSessionState session
            )
        {
            // Any non-null object stored under "User" passes; its type and content are not
            // inspected.
            if (session["User"] == null)
            {
                return false;
            }
            return true;
        }
        public static byte[] NullToByte(object o)
        {
            try
            {
                if (o == DBNull.Value)
                {
                    return new byte[0];
                }

                // A value of another type, such as a string, fails the cast and falls to the
                // catch, giving an empty array.
                return (byte[])o;
            }
            catch (Exception)
            {
                return new byte[0];
            }
        }

        public static string NullToString(object o)
        {
            try
            {
                if (o == DBNull.Value || o == null)
                {
                    return string.Empty;
                }

                return (string)o;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static int NullToInt(object o)
        {
            try
            {
                if (o == DBNull.Value)
                {
                    return 0;
                }

                // Unboxing needs an exact int, so a boxed long or short, or a null, throws and
                // yields 0.
                return (int)o;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static Guid NullToGuid(object o)
        {
            try
            {
                if (o == DBNull.Value)
                {
                    return System.Guid.Empty;
                }

                return (Guid)o;
            }
            catch (Exception)
            {
                return Guid.Empty;
            }
        }

        public static bool NullToBool(object o)
        {
            try
            {
                if (o == DBNull.Value)
                {
                    return false;
                }

                return (bool)o;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //Returns 0 instead of an error when an empty string is passed in instead of a number
        public static int EmptyStringToZero(string s)
        {
            try
            {
                if (s == "")
                {
                    return 0;
                }

                // Convert.ToInt32 turns a null string into 0, while text such as "12a" or
                // "2147483648" throws and also yields 0.
                return Convert.ToInt32(s);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        public static bool IsDecimal(string s)
        {
            try
            {
                // The parsed value is discarded; parsing follows the current culture, so the same
                // text can pass in one culture and fail in another.
                decimal.Parse(s);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public static bool IsInt(string s)
        {
            try
            {
                // " 42 " passes, while "3.0", "2147483648" and null fail.
                int.Parse(s);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public static bool IsDate(string s)
        {
            try
            {
                // Convert.ToDateTime returns DateTime.MinValue for a null string rather than
                // throwing, so null counts as a date here.
                Convert.ToDateTime(s);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}

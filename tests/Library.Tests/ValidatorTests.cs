/*
 * Tests the Library Validator helpers: the session check, the converters that turn database nulls
 * or values of the wrong type into defaults, and the parse checks used on form text.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Library;
using Xunit;

namespace Library.Tests
{
    public class ValidatorTests
    {
        /// <summary>
        /// Builds an in-process session with no web server behind it. It uses a context over a
        /// dummy request and a response that writes to a StringWriter, plus a new, writable session
        /// container with a 20-minute timeout.
        /// </summary>
        private static HttpSessionState NewSession()
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            HttpSessionStateContainer container = new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            // Attaching the container is what makes context.Session return it; without this step
            // Session would be null.
            SessionStateUtility.AddHttpSessionStateToContext(context, container);
            return context.Session;
        }

        [Fact]
        public void ValidSession_IsTrueOnlyWhenAUserIsStored()
        {
            HttpSessionState session = NewSession();
            Assert.False(Validator.ValidSession(session));

            // Storing a value under the key "User" is what turns the check from false to true.
            session["User"] = "alice";
            Assert.True(Validator.ValidSession(session));
        }

        [Fact]
        public void NullConverters_GiveTheValueOrTheEmptyDefault()
        {
            byte[] bytes = { 1, 2 };
            Assert.Empty(Validator.NullToByte(DBNull.Value));
            // Same checks that the very array passed in comes back, not a copy.
            Assert.Same(bytes, Validator.NullToByte(bytes));
            Assert.Empty(Validator.NullToByte("not bytes"));

            Assert.Equal("", Validator.NullToString(DBNull.Value));
            Assert.Equal("", Validator.NullToString(null));
            Assert.Equal("abc", Validator.NullToString("abc"));
            // The converters test the value's type instead of converting it. So 5 does not become
            // "5", the long 7L does not become 7, and the text "true" does not become true; each
            // wrong type gives the default.
            Assert.Equal("", Validator.NullToString(5));

            Assert.Equal(0, Validator.NullToInt(DBNull.Value));
            Assert.Equal(7, Validator.NullToInt(7));
            Assert.Equal(0, Validator.NullToInt(7L));

            Guid guid = Guid.NewGuid();
            Assert.Equal(Guid.Empty, Validator.NullToGuid(DBNull.Value));
            Assert.Equal(guid, Validator.NullToGuid(guid));
            Assert.Equal(Guid.Empty, Validator.NullToGuid("not a guid"));

            Assert.False(Validator.NullToBool(DBNull.Value));
            Assert.True(Validator.NullToBool(true));
            Assert.False(Validator.NullToBool("true"));
        }

        [Fact]
        public void EmptyStringToZero_GivesZeroForEmptyNullOrBadInput()
        {
            Assert.Equal(0, Validator.EmptyStringToZero(""));
            Assert.Equal(42, Validator.EmptyStringToZero("42"));
            Assert.Equal(0, Validator.EmptyStringToZero(null));
            Assert.Equal(0, Validator.EmptyStringToZero("forty"));
        }

        [Fact]
        public void FormChecks_TellWhetherTheTextParses()
        {
            Assert.True(Validator.IsDecimal("12"));
            Assert.False(Validator.IsDecimal("twelve"));

            Assert.True(Validator.IsInt("12"));
            Assert.False(Validator.IsInt("1.5"));

            Assert.True(Validator.IsDate("2024-01-31"));
            Assert.False(Validator.IsDate("not a date"));
            // Null counts as a valid date, unlike text that does not parse.
            Assert.True(Validator.IsDate(null));
        }
    }
}

/*
 * Tests of the Win.Common Utils helpers: adding business days, age, keeping digits or letters, and
 * the reflection-based copy and compare of simple properties. Person and Guest give those
 * reflection helpers an inherited property, a nullable value, an enum and a list.
 */
using System;
using System.Collections.Generic;
using Win.Common;
using Xunit;

namespace Program.Tests.Module
{
    public class UtilsTests
    {
        /// <summary>
        /// Inherited is declared on the base type so the tests can tell declared-only copying from
        /// comparison of all public properties.
        /// </summary>
        public class Person
        {
            public string Inherited { get; set; }
        }

        public class Guest : Person
        {
            public string Name { get; set; }
            public int? Age { get; set; }
            public DayOfWeek Day { get; set; }
            public List<string> Tags { get; set; }
        }

        [Theory]
        [InlineData("2024-06-01", 0, "2024-06-01")]  // zero: the date itself, even on Saturday
        [InlineData("2024-06-01", 1, "2024-06-03")]  // Saturday start moves to Monday
        [InlineData("2024-06-02", 2, "2024-06-04")]  // Sunday start moves to Monday
        [InlineData("2024-06-07", 1, "2024-06-10")]  // Friday crosses the weekend
        [InlineData("2024-06-05", 12, "2024-06-21")] // two whole weeks and two days within the week
        public void AddBusinessDays_SkipsWeekends(string start, int days, string expected)
        {
            Assert.Equal(DateTime.Parse(expected), Utils.AddBusinessDays(DateTime.Parse(start), days));
        }

        [Fact]
        public void AddBusinessDays_NegativeThrows()
        {
            var ex = Assert.Throws<ArgumentException>(() => Utils.AddBusinessDays(new DateTime(2024, 6, 3), -1));
            // The exception names the parameter "days".
            Assert.Equal("days", ex.ParamName);
        }

        [Theory]
        [InlineData(0, 30)]  // birthday today
        [InlineData(1, 29)]  // birthday tomorrow: not yet
        public void GetAge_CountsOnlyPassedBirthdays(int daysAfter, int expected)
        {
            // Born 30 years ago tomorrow means the 30th birthday has not passed, so the age is 29.
            Assert.Equal(expected, Utils.GetAge(DateTime.Today.AddYears(-30).AddDays(daysAfter)));
        }

        [Theory]
        [InlineData("123.456.789-09", "12345678909")]
        [InlineData("", null)]
        public void GetOnlyNumbers_KeepsDigits(string value, string expected)
        {
            // Empty input gives null, not an empty string.
            Assert.Equal(expected, Utils.GetOnlyNumbers(value));
        }

        [Theory]
        [InlineData("Rua 7-B, apto 12!", false, "Rua7Bapto12")]
        [InlineData("Rua 7-B, apto 12!", true, "Rua 7B apto 12")]
        [InlineData("", false, null)]
        public void GetOnlyLettersAndNumber_DropsTheRest(string txt, bool preserveSpace, string expected)
        {
            Assert.Equal(expected, Utils.GetOnlyLettersAndNumber(txt, preserveSpace));
        }

        [Fact]
        public void FillPropertes_CopiesOwnSimplePropertiesNotIgnored()
        {
            var tags = new List<string>();
            var from = new Guest { Name = "Ana", Age = 30, Day = DayOfWeek.Friday, Inherited = "x", Tags = new List<string> { "a" } };
            var to = new Guest { Name = "Bia", Age = 5, Tags = tags };

            // Names after the target are left untouched, so Age keeps 5.
            Utils.FillPropertes(from, to, "Age");

            Assert.Equal("Ana", to.Name);
            Assert.Equal(DayOfWeek.Friday, to.Day);
            Assert.Equal(5, to.Age);          // ignored
            Assert.Null(to.Inherited);        // declared on the base type
            // Assert.Same checks the target still holds its own list instance.
            Assert.Same(tags, to.Tags);       // not a simple type
        }

        [Fact]
        public void PublicInstancePropertiesEqual_ComparesSimplePropertiesOnly()
        {
            var a = new Guest { Name = "Ana", Age = 30, Inherited = "x", Tags = new List<string> { "a" } };
            var b = new Guest { Name = "Ana", Age = 30, Inherited = "x", Tags = new List<string>() };

            // Unlike FillPropertes, this comparison includes the inherited property, as the change
            // to Inherited below shows.
            Assert.True(a.PublicInstancePropertiesEqual(b));   // lists are not compared
            b.Age = null;
            Assert.False(a.PublicInstancePropertiesEqual(b));
            Assert.True(a.PublicInstancePropertiesEqual(b, "Age"));
            b.Inherited = "y";
            Assert.False(a.PublicInstancePropertiesEqual(b, "Age"));
            // Two nulls are equal, but null against an object is not.
            Assert.True(((Guest)null).PublicInstancePropertiesEqual(null));
            Assert.False(a.PublicInstancePropertiesEqual(null));
        }
    }
}

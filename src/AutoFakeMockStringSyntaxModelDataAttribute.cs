using AutoFixture;
using AutoFixture.Kernel;
using AutoFixture.Xunit3;
using System.Linq;

namespace Jalnovik.TestTools;

/// <summary>
/// Provides an <see cref="Xunit.TheoryAttribute"/> that automatically generates fake data 
/// for parameters of type <see cref="MockStringSyntaxModel"/> using the Bogus library.
/// </summary>
public sealed class AutoFakeMockStringSyntaxModelDataAttribute(
        string locale = "en",
        int count = 10,
        bool omitAutoProperties = false) : AutoDataAttribute(() => {
            var fixture = new Fixture();
            fixture.Customize(new MockStringSyntaxModelAutoFixtureCustomization(locale, count));
            fixture.OmitAutoProperties = omitAutoProperties;
            return fixture;
        }) {

    /// <summary>
    /// AutoFixture customization, 
    /// override the default settings that AutoFixture applies to properties.
    /// </summary>
    /// <param name="locale">Object with locale within for example "Faker&lt;MockStringSyntaxModel[]&gt;(locale)".</param>
    /// <param name="count">The fixture will generate a autoproperty with this count. 
    /// For example Count = 3 the autoproperty will generate 3 MockStringSyntaxModel.</param>
    private class MockStringSyntaxModelAutoFixtureCustomization(
            string locale = "en",
            int count = 10) : ICustomization {
        private string Locale { get; } = locale;
        private int Count { get; } = count;

        public void Customize(IFixture fixture) {
            fixture.Customize<MockStringSyntaxModel[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockStringSyntaxModel(Locale, Count)
                                    .ToArray()));
        }
    }
}

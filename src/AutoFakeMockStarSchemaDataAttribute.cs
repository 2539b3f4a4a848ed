using AutoFixture;
using AutoFixture.Kernel;
using AutoFixture.Xunit3;
using System.Linq;

namespace Jalnovik.TestTools;

/// <summary>
/// Provides an <see cref="Xunit.TheoryAttribute"/> that automatically generates fake data 
/// for parameters of type <see cref="MockStarSchema.MockSalesFact"/> using the Bogus library.
/// </summary>
public sealed class AutoFakeMockStarSchemaDataAttribute(
        string locale = "en",
        int count = 10,
        bool omitAutoProperties = false) : AutoDataAttribute(() => {
            var fixture = new Fixture();
            fixture.Customize(new MockStarSchemaAutoFixtureCustomization(locale, count));
            fixture.OmitAutoProperties = omitAutoProperties;
            return fixture;
        }) {

    /// <summary>
    /// AutoFixture customization, 
    /// override the default settings that AutoFixture applies to properties.
    /// </summary>
    /// <param name="locale">Object with locale within for example "Faker&lt;MockSalesFact&gt;(locale)".</param>
    /// <param name="count">The fixture will generate a autoproperty with this count. For example Count = 3 the autoproperty will generate 3 MockSalesFact.</param>
    private class MockStarSchemaAutoFixtureCustomization(
            string locale = "en",
            int count = 10) : ICustomization {
        private string Locale { get; } = locale;
        private int Count { get; } = count;

        public void Customize(IFixture fixture) {

            fixture.Customize<MockStarSchema.MockProductDimension[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockStarSchemaProductDimension(Locale, Count)
                                    .ToArray()));

            fixture.Customize<MockStarSchema.MockCustomerDimension[]> (o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockStarSchemaCustomerDimension(Locale, Count)
                                    .ToArray()));

            fixture.Customize<MockStarSchema.MockSalesFact[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockStarSchemaSalesFact(Locale, Count)
                                    .ToArray()));
        }
    }
}

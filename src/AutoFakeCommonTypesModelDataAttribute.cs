using AutoFixture;
using AutoFixture.Kernel;
using AutoFixture.Xunit3;
using System.Linq;

namespace Jalnovik.TestTools;

/// <summary>
/// Provides an <see cref="Xunit.TheoryAttribute"/> that automatically generates fake data 
/// for parameters of type <see cref="MockCommonTypesModel"/> using the Bogus library.
/// </summary>
public sealed class AutoFakeCommonTypesModelDataAttribute(
        string locale = "en",
        int count = 10,
        bool omitAutoProperties = false) : AutoDataAttribute(() => {
            var fixture = new Fixture();
            fixture.Customize(new MockCommonTypesModelCustomization(locale, count));
            fixture.OmitAutoProperties = omitAutoProperties;
            return fixture;
        }) {

    /// <summary>
    /// AutoFixture customization, 
    /// override the default settings that AutoFixture applies to properties.
    /// </summary>
    /// <param name="locale">Object with locale within for example "Faker&lt;MockCommonTypesModel&gt;(locale)".</param>
    /// <param name="count">The fixture will generate a autoproperty with this count. For example Count = 3 the autoproperty will generate 3 MockCommonTypesModel.</param>
    public class MockCommonTypesModelCustomization(
            string locale = "en",
            int count = 10) : ICustomization {
        private string Locale { get; } = locale;
        private int Count { get; } = count;

        public void Customize(IFixture fixture) {
            fixture.Customize<MockCommonTypesModel[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockCommonTypesModels(Locale, Count)
                                    .ToArray()));

            fixture.Customize<MockCustomTypeClass[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockCustomType(Locale, Count, Count)
                                    .ToArray()));

            fixture.Customize<MockCustomSubTypeClass[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockCustomSubTypes(Locale, Count)
                                    .ToArray()));
        }
    }
}

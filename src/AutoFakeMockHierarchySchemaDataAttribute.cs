using AutoFixture;
using AutoFixture.Kernel;
using AutoFixture.Xunit3;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Jalnovik.TestTools;

/// <summary>
/// Provides an <see cref="Xunit.TheoryAttribute"/> that automatically generates fake data 
/// for parameters of type <see cref="MockEmployee"/> using the Bogus library.
/// </summary>
internal sealed class AutoFakeMockHierarchySchemaDataAttribute(
        string locale = "en",
        int count = 10,
        bool omitAutoProperties = false) : AutoDataAttribute(() => {
            var fixture = new Fixture();
            fixture.Customize(new MockHierarchySchemaAutoFixtureCustomization(locale, count));
            fixture.OmitAutoProperties = omitAutoProperties;
            return fixture;
        }) {

    /// <summary>
    /// AutoFixture customization, 
    /// override the default settings that AutoFixture applies to properties.
    /// </summary>
    /// <param name="locale">Object with locale within for example "Faker&lt;MockEmployee&gt;(locale)".</param>
    /// <param name="count">The fixture will generate a autoproperty with this count. For example Count = 3 the autoproperty will generate 3 MockEmployee.</param>
    private class MockHierarchySchemaAutoFixtureCustomization(
            string locale = "en",
            int count = 10) : ICustomization {
        private string Locale { get; } = locale;
        private int Count { get; } = count;

        public void Customize(IFixture fixture) {

            fixture.Customize<MockEmployee[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockHierarchySchemaMockEmployee(Locale, Count)
                                    .ToArray()));

            fixture.Customize<MockDepartment[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockHierarchySchemaMockDepartment(Locale, Count)
                                    .ToArray()));

            fixture.Customize<MockOrganization[]>(o
                    => o.FromFactory(()
                            => BogusFakerUtils
                                    .FakeMockHierarchySchemaMockOrganization(Locale, Count)
                                    .ToArray()));
        }
    }
}

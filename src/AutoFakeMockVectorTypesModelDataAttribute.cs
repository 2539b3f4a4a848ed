using AutoFixture;
using AutoFixture.Kernel;
using AutoFixture.Xunit3;
using Bogus;
using System.Linq;
using System.Numerics;

namespace Jalnovik.TestTools;


/// <summary>
/// Provides an <see cref="Xunit.TheoryAttribute"/> that automatically generates fake data 
/// for parameters of type <see cref="MockVectorTypesModel{T}"/> using the Bogus library.
/// </summary>
public sealed class AutoFakeMockVectorTypesModelDataAttribute<T>(
        string locale = "en",
        int count = 10,
        bool omitAutoProperties = false) : AutoDataAttribute(() => {
            var fixture = new Fixture();
            fixture.Customize(new MockVectorTypesModelAutoFixtureCustomization<T>(locale, count));
            fixture.OmitAutoProperties = omitAutoProperties;
            return fixture;
        }) {

    /// <summary>
    /// AutoFixture customization, 
    /// override the default settings that AutoFixture applies to properties.
    /// </summary>
    /// <param name="locale">Object with locale within for example "Faker&lt;MockVectorTypesModel&lt;T&gt;&gt;(locale)".</param>
    /// <param name="count">The fixture will generate a autoproperty with this count. 
    /// For example Count = 3 the autoproperty will generate 3 MockVectorTypesModel.</param>
    private class MockVectorTypesModelAutoFixtureCustomization<T1>(
            string locale = "en",
            int count = 10) : ICustomization {
        private string Locale { get; } = locale;
        private int Count { get; } = count;

        public void Customize(IFixture fixture) {
            fixture.Customize<MockVectorTypesModel<T1>[]>(o =>
                    o.FromFactory(() => {
                        var faker = new Faker<MockVectorTypesModel<T1>>(Locale)
                                .CustomInstantiator(_ => new MockVectorTypesModel<T1>())
                                .RuleFor(m => m.VectorProperty, _ => new Vector<T1>(fixture.Create<T1>()))
                                .RuleFor(m => m.Vector64Property, _ => System.Runtime.Intrinsics.Vector64.Create(fixture.Create<T1>()))
                                .RuleFor(m => m.Vector128Property, _ => System.Runtime.Intrinsics.Vector128.Create(fixture.Create<T1>()))
                                .RuleFor(m => m.Vector256Property, f => System.Runtime.Intrinsics.Vector256.Create(fixture.Create<T1>()))
                                .RuleFor(m => m.Vector512Property, _ => System.Runtime.Intrinsics.Vector512.Create(fixture.Create<T1>()));

                        return faker.Generate(Count).ToArray();
                    }));
        }
    }
}

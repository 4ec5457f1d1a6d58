/*
 * Checks that RegistryProvider reads values back under their path, and that a path exists from its
 * first value until it is deleted.
 */
using System;
using LorriZa;
using Xunit;

namespace LanroVel.Tests
{
    // Per-user settings, under Mono's registry
    public class RegistryProviderTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own random root and
        /// none sees another test's values.
        /// </summary>
        private readonly string root = "LorriZaTest" + Guid.NewGuid().ToString("N");

        [Fact]
        public void ValueIsReadBackUnderItsPathAndName()
        {
            Assert.True(RegistryProvider.SetValue(root, "EnableFDAModule", "True"));
            // Setting the same name again overwrites the earlier value.
            Assert.True(RegistryProvider.SetValue(root, "EnableFDAModule", "False"));
            Assert.True(RegistryProvider.SetValue(root, "Language", "zh"));

            Assert.Equal("False", RegistryProvider.GetValue(root, "EnableFDAModule"));
            Assert.Equal("zh", RegistryProvider.GetValue(root, "Language"));
            // A missing name and a missing path both read as null.
            Assert.Null(RegistryProvider.GetValue(root, "Never"));
            Assert.Null(RegistryProvider.GetValue(root + "X", "Language"));
            Assert.True(RegistryProvider.DeleteRegistry(root));
        }

        [Fact]
        public void RootExistsFromItsFirstValueUntilDeleted()
        {
            Assert.False(RegistryProvider.IsRegistryExist(root));
            RegistryProvider.SetValue(root, "Language", "zh");
            Assert.True(RegistryProvider.IsRegistryExist(root));

            Assert.True(RegistryProvider.DeleteRegistry(root));
            Assert.False(RegistryProvider.IsRegistryExist(root));
            Assert.Null(RegistryProvider.GetValue(root, "Language"));
            // Deleting a path that is already gone still returns true.
            Assert.True(RegistryProvider.DeleteRegistry(root));
        }
    }
}

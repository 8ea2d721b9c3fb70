using System.Linq;
using System.Text;
using SyroRex.Securitys;
using Xunit;

namespace NYCCPApp.Tests.Securitys
{
    public class SecurityHelperTests
    {
        [Fact]
        public void AStringRoundTripsAndIsNotEncryptedTwice()
        {
            string encrypted = SecurityHelper.Encrypt("工程 password!");
            Assert.NotEqual("工程 password!", encrypted);
            Assert.Equal(encrypted, SecurityHelper.Encrypt(encrypted));
            Assert.Equal("工程 password!", SecurityHelper.Decrypt(encrypted));
        }

        [Theory]
        [InlineData(SecurityHelper.EncryptCellVersion.V1)]
        [InlineData(SecurityHelper.EncryptCellVersion.V2)]
        [InlineData(SecurityHelper.EncryptCellVersion.V3)]
        public void CellDataRoundTripsInEveryVersion(SecurityHelper.EncryptCellVersion version)
        {
            byte[] data = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            byte[] encrypted = SecurityHelper.EncryptCell(data, version);

            Assert.Equal("ENCRYPT", Encoding.UTF8.GetString(encrypted, 0, 7));
            Assert.Same(encrypted, SecurityHelper.EncryptCell(encrypted, version));
            Assert.Equal(data, SecurityHelper.DecryptCell(encrypted));
        }

        [Fact]
        public void SmallCellDataIsLeftPlain()
        {
            byte[] data = new byte[1000];
            Assert.Same(data, SecurityHelper.EncryptCell(data));
            Assert.Same(data, SecurityHelper.DecryptCell(data));
        }
    }
}

using Xunit;
namespace A.Tests
{
    public class Smoke
    {
        [Fact]
        public void Builds()
        {
            Assert.Equal("Item", new TextObject().CandidateType);
        }
    }
}

using System.Windows.Forms;
using Xunit;

namespace DeleteAldatixPos.Tests
{
    public class FormTests
    {
        static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, false)[0];
        }

        [Fact]
        public void StartAsksTheQuestionWithBothButtonsAndNoProgress()
        {
            using (var form = new frmDeleteMain())
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal("Du you want to UnInstall POS for Restaurants ?", Find(form, "labMessage").Text);
                Assert.Equal("UnInstall", Find(form, "btnOk").Text);
                Assert.Equal("Cancel", Find(form, "btnCancel").Text);
                Assert.False(Find(form, "proBar").Visible);
            }
        }
    }
}

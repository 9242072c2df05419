/*
 * NUnit tests that check Form1 can be built from a single empty argument and that a principal
 * built from the anonymous Windows identity isn't reported as an administrator.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;

using NUnit.Framework;

using Peltetec.FTIR.PerformanceValidationUI;

namespace Peltetec.FTIR.PerformanceValidationUI
{
    [TestFixture]
    public class TestMainForm
    {
        private readonly String[] args = new String[] { "" };

        [Test]
        public void CreateForm()
        {
            Form1 form = new Form1(args);
            Assert.IsNotNull(form);
        }

        [Test]
        public void TestUserIsAdministrator()
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetAnonymous());
            Assert.IsFalse(Form1.UserIsAdministrator(principal));
        }
    }
}

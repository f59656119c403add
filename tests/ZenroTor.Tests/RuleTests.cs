/*
 * Checks two rules without the server: LoginViewModel keeps exactly one account type selected, and
 * CommonResponseInfo counts a response as successful only when the code is "0" and the message is
 * "ok".
 */
using System.Collections.Generic;
using Xunit;
using ZenroTor.Communication.Data;
using ZenroTor.ViewModel;

namespace ZenroTor.Tests
{
    public class RuleTests
    {
        [Fact]
        public void LoginViewModel_keeps_one_account_type_chosen()
        {
            var viewModel = new LoginViewModel();
            var raised = new List<string>();
            viewModel.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            // Selecting the platform type clears the domain type, yet only the platform property
            // raises PropertyChanged.
            viewModel.PlatformUserType = true;
            Assert.False(viewModel.ADDomainUserType);
            Assert.Equal(new[] { "PlatformUserType" }, raised);

            // Setting the same value again, or clearing the already false domain flag, raises no
            // further event.
            viewModel.PlatformUserType = true;
            viewModel.ADDomainUserType = false;
            Assert.Single(raised);
        }

        [Theory]
        [InlineData("0", "ok", false)]
        [InlineData("0", "failed", true)]
        [InlineData("1", "ok", true)]
        public void IsErrorResponse_needs_code_0_and_ok(string errCode, string errMsg, bool isError)
        {
            Assert.Equal(isError, new CommonResponseInfo { ErrCode = errCode, ErrMsg = errMsg }.IsErrorResponse());
        }
    }
}

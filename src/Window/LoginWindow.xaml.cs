/*
 * Login dialog that uses a LoginViewModel as its data context. OK and Cancel set DialogResult to
 * true or false and close the window. GetLoginInfo builds a LoginDataInfo from the view model's
 * user id and domain flag and the password box contents.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;

using ZenroTor.Model;
using ZenroTor.ViewModel;


namespace ZenroTor.Window
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : System.Windows.Window
    {
        private readonly LoginViewModel _viewModel;

        public LoginWindow()
        {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            _viewModel = new LoginViewModel();
            this.DataContext = _viewModel;
        }


        internal LoginDataInfo GetLoginInfo()
        {
            var loginInfo = new LoginDataInfo();
            if (_viewModel != null)
            {

                // The SecurePassword is copied into an unmanaged BSTR so it can be read as a
                // managed string, and the finally block zeroes and frees that BSTR even if the
                // read throws.
                IntPtr hGlobal = Marshal.SecureStringToBSTR(passwordBoxPassword.SecurePassword);
                string strPassword;
                try
                {
                    strPassword = Marshal.PtrToStringBSTR(hGlobal);
                }
                finally
                {
                    Marshal.ZeroFreeBSTR(hGlobal);
                }


                loginInfo.UserId = _viewModel.UserId;
                loginInfo.Password = strPassword;
                // A checked AD-domain flag selects UserTypeADDomain; otherwise UserTypePlatform is
                // used.
                loginInfo.UserType = _viewModel.ADDomainUserType ? UserType.UserTypeADDomain : UserType.UserTypePlatform;
            }

            return loginInfo;
        }


        private void OnClick_OK(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }


        private void OnClick_Cancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}

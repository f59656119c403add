/*
 * Bindable state for the login form: the entered user id and a choice between AD domain and
 * platform user types, exposed as two bool properties. Each setter returns early when nothing
 * changes and otherwise raises a change notification through ViewModelBase.
 */
using ZenroTor.Model;

namespace ZenroTor.ViewModel
{
    class LoginViewModel
        : ViewModelBase
    {
        #region Private Member

        private string _userId = "";

        /// <summary>
        /// Starts as AD domain, unlike LoginDataInfo, whose default is platform.
        /// </summary>
        private UserType _userType = UserType.UserTypeADDomain;

        #endregion

        #region Public Property

        public string UserId
        {
            set
            {
                // Equal values, including two nulls, raise no notification.
                if (_userId == value)
                {
                    return;
                }
                _userId = value;
                OnPropertyChanged(PropertyName.UserId);
            }
            get
            {
                return _userId;
            }
        }

        public bool ADDomainUserType
        {
            get 
            {
                return (_userType == UserType.UserTypeADDomain);
            }
            set
            {
                bool isADDomain = _userType == UserType.UserTypeADDomain;
                if (isADDomain == value)
                {
                    return;
                }
                // Only true switches the type; false leaves _userType as it was but still raises
                // the notification, and only this property's name is raised, not the other flag's.
                if (value == true)
                {
                    _userType = UserType.UserTypeADDomain;
                }
                OnPropertyChanged(PropertyName.ADDomainUserType);
            }
        }

        public bool PlatformUserType
        {
            get
            {
                return (_userType == UserType.UserTypePlatform);
            }
            set
            {
                bool isPlatform = _userType == UserType.UserTypePlatform;
                if (isPlatform == value)
                {
                    return;
                }
                if (value == true)
                {
                    _userType = UserType.UserTypePlatform;  
                }
                OnPropertyChanged(PropertyName.PlatformUserType);
            }
        }

        #endregion

        #region Private Class

        /// <summary>
        /// Names passed to OnPropertyChanged; they match the public property names, so bindings can
        /// find them.
        /// </summary>
        private static class PropertyName
        {
            #region Public Member

            public const string UserId = "UserId";

            public const string ADDomainUserType = "ADDomainUserType";

            public const string PlatformUserType = "PlatformUserType";

            #endregion
        }

        #endregion
    }
}

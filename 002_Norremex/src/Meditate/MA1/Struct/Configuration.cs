/*
 * Holds shared settings that WPF bindings observe: a lock flag, the connection state, the current
 * main and setup page numbers, and the visibility of an extra frame and a firmware version panel.
 * Every setter stores the new value and then raises PropertyChanged with the property's name, so
 * bound controls refresh. No setter compares the old and new values, so assigning the same value
 * still raises the event.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;

namespace Norremex.Meditate.MA1.Struct
{
    #region Configuration

    /// <summary>
    /// 연동 설정 클래스
    /// </summary>
    class Configuration : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts locked, so pages that check Locked in their constructor, such as the OSD setup
        /// page, bind their lock panels to the connection state.
        /// </summary>
        bool locked = true;
        /// <summary>
        /// Starts false, so pages skip sending parameters until a connection is reported.
        /// </summary>
        bool onConnected = false;

        int _Main_PageNo;
        int _Setup_PageNo;

        Visibility additionalFrameVisibility = Visibility.Collapsed;
        /// <summary>
        /// Left at the enum default, which is Visible, unlike the extra frame, which starts
        /// Collapsed.
        /// </summary>
        Visibility fwVersionPanelVisibility;

        #region INotifyPropertyChanged 멤버        
        /// <summary>
        /// 속성값이 변하면 실행 되는 이벤트 핸들러. (INotifyPropertyChanged 인터페이스를 구현해야 함.)
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;        
        #endregion

        public bool Locked
        {
            set
            {
                locked = value;

                if (PropertyChanged != null)
                {
                    // The string must match the property name exactly, or bindings on Locked will
                    // not refresh.
                    PropertyChanged(this, new PropertyChangedEventArgs("Locked"));
                }
            }

            get { return locked; }
        }

        public bool OnConnected
        {
            set
            {
                onConnected = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OnConnected"));
                }
            }

            get { return onConnected; }
        }

        /// <summary>
        /// Page numbers start at 0 and are not range-checked here.
        /// </summary>
        public int Main_PageNo
        {
            set
            {
                _Main_PageNo = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Main_PageNo"));
                }
            }

            get { return _Main_PageNo; }
        }

        public int Setup_PageNo
        {
            set
            {
                _Setup_PageNo = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Setup_PageNo"));
                }
            }

            get { return _Setup_PageNo; }
        }

        public Visibility AdditionalFrameVisibility
        {
            set
            {
                additionalFrameVisibility = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AdditionalFrameVisibility"));
                }
            }

            get { return additionalFrameVisibility; }
        }

        public Visibility FwVersionPanelVisibility
        {
            set
            {
                fwVersionPanelVisibility = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FwVersionPanelVisibility"));
                }
            }

            get { return fwVersionPanelVisibility; }
        }
    }
    #endregion
}

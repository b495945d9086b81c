/*
 * Holds one submitted feedback entry: whether the visitor found the information, an email,
 * details, an active flag and the submission time. Each value sits behind a virtual property over
 * a private field.
 */
using System;

namespace LorsaFen.App.Models {
    public class FeedbackItem
    {
        private int _feedbackItemId;
        private bool _didFindInfo;
        private string _email;
        private string _details;
        private bool _isActive;
        /// <summary>
        /// Holds DateTime.MinValue until a value is assigned.
        /// </summary>
        private DateTime _submittedAt;

        /// <summary>
        /// Virtual members let NHibernate subclass the type to build lazy-loading proxies.
        /// </summary>
        public virtual int FeedbackItemId
        {
            get { return _feedbackItemId; }
            set { _feedbackItemId = value; }
        }

        public virtual bool DidFindInfo
        {
            get { return _didFindInfo; }
            set { _didFindInfo = value; }
        }

        public virtual string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public virtual string Details
        {
            get { return _details; }
            set { _details = value; }
        }

        public virtual bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public virtual DateTime SubmittedAt
        {
            get { return _submittedAt; }
            set { _submittedAt = value; }
        }

    }
}

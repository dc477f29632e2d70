using System;
using System.Collections;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
    /// <summary>
    /// This class is a collection of EventArgs that may be used with member events
    /// </summary>
    /// <remarks>
    /// <para>System.Object is a base class of DeepSessionEventArgs</para>
    /// </remarks>
    public class DeepSessionEventArgs
    {

        #region Class Constructors

        /// <summary>
        /// Initializes a new instance of the DeepSessionEventArgs class.
        /// </summary>
        /// <remarks>
        /// Default constructor
        /// </remarks>
        public DeepSessionEventArgs()
        {
            // Does nothing
        }

        /// <summary>
        /// Initializes a new instance of the DeepSessionEventArgs class.
        /// </summary>
        /// <parameter>
        /// <para/>	DeepSession deepSession
        /// <para/>	string currentTypePropertyKey
        /// <para/>	Enum deepTypeValue
        /// <para/>	IEntity entity
        /// <para/>	IList list
        /// </parameter>
        /// <remarks>
        /// Parameterized constructor.
        /// </remarks>
        public DeepSessionEventArgs(DeepSession deepSession, string currentTypePropertyKey, Enum deepTypeValue, IEntity entity, IList list)
        {
            // Each value goes straight through its setter with no check, so any of them may be
            // null. The shorter constructors pass null for whichever of entity or list they leave
            // out, so a handler should test both CurrentEntity and CurrentEntityList rather than
            // assume one is set.
            this.DeepSession = deepSession;
            CurrentTypePropertyKey = currentTypePropertyKey;
            CurrentEntity = entity;
            CurrentEntityList = list;
            DeepTypeValue = deepTypeValue;
        }

        /// <summary>
        /// Initializes a new instance of the DeepSessionEventArgs class.
        /// </summary>
        /// <parameter>
        /// <para/>	DeepSession deepSession
        /// <para/>	string currentTypePropertyKey
        /// <para/>	Enum deepTypeValue
        /// <para/>	IList list
        /// </parameter>
        /// <remarks>
        /// Parameterized constructor.
        /// </remarks>
        public DeepSessionEventArgs(DeepSession deepSession, string currentTypePropertyKey, Enum deepTypeValue, IList list) : this(deepSession, currentTypePropertyKey, deepTypeValue, null, list)
        {
            // Does noting
        }

        /// <summary>
        /// Initializes a new instance of the DeepSessionEventArgs class.
        /// </summary>
        /// <parameter>
        /// <para/>	DeepSession deepSession
        /// <para/>	string currentTypePropertyKey
        /// <para/>	Enum deepTypeValue
        /// <para/>	IEntity entity
        /// </parameter>
        /// <remarks>
        /// Parameterized constructor.
        /// </remarks>
        public DeepSessionEventArgs(DeepSession deepSession, string currentTypePropertyKey, Enum deepTypeValue, IEntity entity) : this(deepSession, currentTypePropertyKey, deepTypeValue, entity, null)
        {
            // Does noting
        }


        #endregion Class Constructors

        #region Class Property Declarations

        /// <summary>
        /// PROPERTY: deepSession,
        /// A private field to store the value of DeepSession
        /// </summary>
        private DeepSession deepSession;

        /// <summary>
        /// Gets or sets the DeepSession.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, deepSession.</para>
        /// </value>
        public DeepSession DeepSession
        {
            // The default constructor leaves this null, so readers that use the parameterless form
            // must set it before the object is handed on.
            get { return deepSession; }
            set { deepSession = value; }
        }

        /// <summary>
        /// PROPERTY: currentEntity,
        /// A private field to store the value of IEntity
        /// </summary>
        private IEntity currentEntity = null;

        /// <summary>
        /// Gets or sets the IEntity.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, currentEntity.</para>
        /// </value>
        public IEntity CurrentEntity
        {
            // Starts null and stays null when the list-only constructor or the default constructor
            // is used.
            get { return currentEntity; }
            set { currentEntity = value; }
        }

        /// <summary>
        /// PROPERTY: currentEntityList,
        /// A private field to store the value of IList
        /// </summary>
        private IList currentEntityList = null;

        /// <summary>
        /// Gets or sets the IList.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, currentEntityList.</para>
        /// </value>
        public IList CurrentEntityList
        {
            // Starts null and stays null when the entity-only constructor or the default
            // constructor is used.
            get { return currentEntityList; }
            set { currentEntityList = value; }
        }

        /// <summary>
        /// PROPERTY: currentTypePropertyKey,
        /// A private field to store the value of string
        /// </summary>
        private string currentTypePropertyKey;

        /// <summary>
        /// Gets or sets the string.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, currentTypePropertyKey.</para>
        /// </value>
        public string CurrentTypePropertyKey
        {
            // Stored as given, with no check for null or an empty string.
            get { return currentTypePropertyKey; }
            set { currentTypePropertyKey = value; }
        }

        /// <summary>
        /// PROPERTY: deepTypeValue,
        /// A private field to store the value of Enum
        /// </summary>
        private Enum deepTypeValue;

        /// <summary>
        /// Gets or sets the Enum.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, deepTypeValue.</para>
        /// </value>
        public Enum DeepTypeValue
        {
            // Held as the base Enum type, so any enumeration member fits here; the concrete enum
            // type is only known at run time.
            get { return deepTypeValue; }
            set { deepTypeValue = value; }
        }

        /// <summary>
        /// PROPERTY: cancel,
        /// A private field to store the value of bool
        /// </summary>
        private bool cancel = false;

        /// <summary>
        /// Gets or sets the bool.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, cancel.</para>
        /// </value>
        public bool Cancel
        {
            // No constructor sets Cancel, so it always starts false and only changes when a caller
            // or handler sets it on this instance.
            get { return cancel; }
            set { cancel = value; }
        }

        /// <summary>
        /// PROPERTY: skip,
        /// A private field to store the value of bool
        /// </summary>
        private bool skip = false;

        /// <summary>
        /// Gets or sets the bool.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, skip.</para>
        /// </value>
        public bool Skip
        {
            // Skip, like Cancel, is never set by a constructor and starts false; the two flags are
            // separate and setting one leaves the other as it was.
            get { return skip; }
            set { skip = value; }
        }

        #endregion Class Property Declarations
    }
}

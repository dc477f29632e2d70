using System;
using System.Collections;
using System.Data.Common;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
    /// <summary>
    /// This class is a collection of EventArgs that may be used with member events
    /// </summary>
    /// <remarks>
    /// <para>System.Object is a base class of CommandEventArgs</para>
    /// </remarks>
    public class CommandEventArgs
    {

        #region Class Constructors

        /// <summary>
        /// Initializes a new instance of the CommandEventArgs class.
        /// </summary>
        /// <remarks>
        /// Default constructor
        /// </remarks>
        public CommandEventArgs()
        {
            // Does nothing
        }

        /// <summary>
        /// Initializes a new instance of the CommandEventArgs class.
        /// </summary>
        /// <parameter>
        /// <para/>	DbCommand command
        /// <para/>	string methodName
        /// <para/>	IEntity entity
        /// <para/>	IList list
        /// </parameter>
        /// <remarks>
        /// Parameterized constructor.
        /// </remarks>
        public CommandEventArgs(DbCommand command, string methodName, IEntity entity, IList list)
        {
            // All four values are stored as given with no null check. The shorter constructors
            // send null for the entity, the list or both, so any of these may be null, and the
            // default constructor leaves all four null.
            Command = command;
            MethodName = methodName;
            CurrentEntity = entity;
            CurrentEntityList = list;
        }

        /// <summary>
        /// Initializes a new instance of the CommandEventArgs class.
        /// </summary>
        /// <parameter>
        /// <para/>	DbCommand command
        /// <para/>	string methodName
        /// <para/>	IList list
        /// </parameter>
        /// <remarks>
        /// Parameterized constructor.
        /// </remarks>
        public CommandEventArgs(DbCommand command, string methodName, IList list) : this(command, methodName, null, list)
        {
            // Does nothing
        }

        /// <summary>
        /// Initializes a new instance of the CommandEventArgs class.
        /// </summary>
        /// <parameter>
        /// <para/>	DbCommand command
        /// <para/>	string methodName
        /// </parameter>
        /// <remarks>
        /// Parameterized constructor.
        /// </remarks>
        public CommandEventArgs(DbCommand command, string methodName) : this(command, methodName, null, null)
        {
            // Does noting
        }

        /// <summary>
        /// Initializes a new instance of the CommandEventArgs class.
        /// </summary>
        /// <parameter>
        /// <para/>	DbCommand command
        /// <para/>	string methodName
        /// <para/>	IEntity entity
        /// </parameter>
        /// <remarks>
        /// Parameterized constructor.
        /// </remarks>
        public CommandEventArgs(DbCommand command, string methodName, IEntity entity) : this(command, methodName, entity, null)
        {
            // Does noting
        }


        #endregion Class Constructors

        #region Class Property Declarations

        /// <summary>
        /// PROPERTY: command,
        /// A private field to store the value of DbCommand
        /// </summary>
        private DbCommand command;

        /// <summary>
        /// Gets or sets the DbCommand.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, command.</para>
        /// </value>
        public DbCommand Command
        {
            // The command is held by reference and is never disposed here, so its lifetime stays
            // with whoever created it.
            get { return command; }
            set { command = value; }
        }

        /// <summary>
        /// PROPERTY: methodName,
        /// A private field to store the value of string
        /// </summary>
        private string methodName;

        /// <summary>
        /// Gets or sets the string.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, methodName.</para>
        /// </value>
        public string MethodName
        {
            // Stored as given; nothing here checks the name against a real method.
            get { return methodName; }
            set { methodName = value; }
        }

        /// <summary>
        /// PROPERTY: currentEntity,
        /// A private field to store the value of IEntity
        /// </summary>
        private IEntity currentEntity;

        /// <summary>
        /// Gets or sets the IEntity.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, currentEntity.</para>
        /// </value>
        public IEntity CurrentEntity
        {
            // Null when the list-only, two-argument or default constructor is used.
            get { return currentEntity; }
            set { currentEntity = value; }
        }

        /// <summary>
        /// PROPERTY: currentEntityList,
        /// A private field to store the value of IList
        /// </summary>
        private IList currentEntityList;

        /// <summary>
        /// Gets or sets the IList.
        /// </summary>
        /// <value>
        /// <para>The Property represents the private field, currentEntityList.</para>
        /// </value>
        public IList CurrentEntityList
        {
            // Null when the entity-only, two-argument or default constructor is used.
            get { return currentEntityList; }
            set { currentEntityList = value; }
        }

        #endregion Class Property Declarations
    }
}

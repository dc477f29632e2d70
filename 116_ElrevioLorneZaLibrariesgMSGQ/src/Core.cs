using System;
using System.Collections.Generic;
using System.IO;
using System.Messaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Text;
using Elrevio.LorneZa.Libraries.gMSGQ.Common;
using Elrevio.LorneZa.Libraries.gMSGQ.Common.Exceptions;
using Elrevio.LorneZa.Libraries.gMSGQ.Resources;
using System.Security.Principal;

namespace Elrevio.LorneZa.Libraries.gMSGQ
{
    /// <summary>
    /// Atributos estandar de las colas de mensajes
    /// </summary>
    [ServiceContract]
    public interface ICore
    {
        [OperationContract]
        bool SendMessages(EQueue queue);

        [OperationContract]
        EQueue GetMessage(EQueueHeader header);

        [OperationContract]
        List<EQueue> GetMessages(EQueueHeader header, int top);

        [OperationContract]
        int GetMessagesCount(EQueueHeader header);
    }

    /// <summary>
    /// Clase de procesamiento de colas de mensajes
    /// </summary>
    public class Core : ICore
    {
        //Ruta de las colas de mensajes
        private const string MSGQPATH = @".\Private$\";
        //Estado de la inicialización de la cola
        private bool isInitialized;
        //Nombre de la cola inicializada
        private string initializedQueueName;
        //Flujo de respuesta
        private MemoryStream mStream;
        //Genérico del mensaje
        private EGenericBody genBody;
        //serializador binario
        private BinaryFormatter bFormatter;
        //Objeto MessageQuery para interactuar sobre las colas de mensajes
        MessageQueue m_msq;

        private bool PublicQueue = false;
        private bool CreateQueue = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public Core()
        {
            // The queue is not opened here; the first operation call opens it from the header it
            // receives.
            isInitialized = false;
            genBody = new EGenericBody();
            bFormatter = new BinaryFormatter();
        }

        /// <summary>
        /// Constructor
        /// <param name="header">Cabezera de la cola que se desea procesar</param>
        /// </summary>
        public Core(EQueueHeader header)
        {
            isInitialized = false;
            // The flags keep their defaults here (private queue, create if missing), so the path
            // gets the private prefix.
            InitializeQueue(header);
            mStream = new MemoryStream();
            genBody = new EGenericBody();
            bFormatter = new BinaryFormatter();
        }

        /// <summary>
        /// Constructor
        /// <param name="header">Cabezera de la cola que se desea procesar</param>
        /// <param name="bPublicQueue">Establece si la cola que se utilizará será pública</param>
        /// /// <param name="bCreateQueue">Establece si la cola se creará en caso de no existir</param>
        /// </summary>
        public Core(EQueueHeader header, bool bPublicQueue, bool bCreateQueue)
        {
            // Both flags must be set before InitializeQueue, since they decide the path prefix and
            // whether creation is attempted.
            PublicQueue = bPublicQueue;
            CreateQueue = bCreateQueue;

            isInitialized = false;
            InitializeQueue(header);
            mStream = new MemoryStream();
            genBody = new EGenericBody();
            bFormatter = new BinaryFormatter();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Core()
        {
            if (m_msq != null)
                m_msq.Close();

            if (mStream != null)
                mStream.Close();

            m_msq = null;
            genBody = null;
            bFormatter = null; 
        }

        /// <summary>
        /// Inicializa las cola de mensajes para su uso
        /// </summary>
        /// <param name="header">Cabezera de la cola que se desea procesar</param>
        /// <exception cref="InvalidQueueObjectException">No se han asignado valores validos a la cola de mensajes</exception>
        protected void InitializeQueue(EQueueHeader header)
        {
            //Si ya se inicilizó la cola de mensajes, se detiene el proceso
            if (isInitialized && (header == null || header.Name == initializedQueueName))
                return;

            //Inicializa la cola de mensajes en caso de no establecerse
            try
            {

                StringBuilder sbQueuePath = new StringBuilder();

                // A public queue uses the header name as the full path; a private one gets the
                // prefix, e.g. "orders" becomes ".\Private$\orders".
                if (!PublicQueue)
                {
                    sbQueuePath.Append(MSGQPATH);
                }

                // A null header on the first call fails here with NullReferenceException, which
                // the general catch turns into InvalidQueueObjectException.
                if (header.Name.Trim() == string.Empty)
                    throw new InvalidQueueObjectException();
                sbQueuePath.Append(header.Name);

                //Se crea la cola de mensajes si ésta no existe
                if (CreateQueue)
                {
                    // Up to 100 tries, each checking existence first; creation errors are
                    // swallowed, so only the Exists check after the loop decides success.
                    for (int i = 0; i <= 99; i++)
                    {
                        if (MessageQueue.Exists(sbQueuePath.ToString()))
                        {
                            break;
                        }

                        // The queue is created transactional because SendMessages sends with
                        // MessageQueueTransactionType.Single.
                        try
                        {
                            //create the transactional message queue
                            MessageQueue mq = MessageQueue.Create(sbQueuePath.ToString(), true);
                            try
                            {
                                mq.UseJournalQueue = false;
                                //grant full control to the local system account and send rights to everyone
                                SecurityIdentifier id = new SecurityIdentifier("S-1-5-18");
                                string aName = id.Translate(typeof(NTAccount)).Value;
                                SecurityIdentifier anony = new SecurityIdentifier("S-1-1-0");
                                string anonyName = anony.Translate(typeof(NTAccount)).Value;
                                // A failed permission grant does not undo the creation; the queue
                                // is still used.
                                try
                                {
                                    mq.SetPermissions(aName, MessageQueueAccessRights.FullControl, AccessControlEntryType.Allow);
                                }
                                catch (Exception)
                                {
                                }

                                try
                                {
                                    mq.SetPermissions(anonyName, MessageQueueAccessRights.GenericWrite, AccessControlEntryType.Allow);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                //Se crea el objeto de Cola de mensajes
                if (MessageQueue.Exists(sbQueuePath.ToString()))
                {
                    // One instance holds one open queue; switching to another name closes the
                    // previous handle.
                    if (m_msq != null)
                        m_msq.Close();
                    m_msq = new MessageQueue(sbQueuePath.ToString(), QueueAccessMode.SendAndReceive);
                }
                else
                {
                    throw new gMSQManagerException(GlobalResources.gMSGQanagerException_CanotCreateMessage);
                }

                //Se inicializan los dempas atributos
                m_msq.DenySharedReceive = false;
                // Only EGenericBody is listed, so every message body must be that type for Receive
                // to read it.
                m_msq.Formatter = new XmlMessageFormatter(new Type[] { typeof(EGenericBody) });
                // Name and flag are recorded only after success, so a failed initialization is
                // retried on the next call.
                initializedQueueName = header.Name;
                isInitialized = true;
            }
            catch (InvalidQueueObjectException)
            {
                throw;
            }
            catch (MessageQueueException)
            {
                 throw;
            }
            catch (Exception)
            {
                throw new InvalidQueueObjectException();
            }

        }

        /// <summary>
        /// Envía un mensajes a la cola de mensajes
        /// </summary>
        /// <param name="queue">Mensaje que se enviara a la cola</param>
        /// <exception cref="MessageQueueException">Error al encolar el mensaje</exception>
        /// <returns></returns>
        public bool SendMessages(EQueue queue)
        {
            try
            {
                // This retargets the shared queue handle to this header's queue.
                InitializeQueue(queue.Header);

                // Body.Data must be a List<object>; anything else throws InvalidCastException,
                // which is rethrown. Each element becomes its own message in its own transaction.
                foreach (object msgData in (List<object>)queue.Body.Data)
                {
                    mStream = new MemoryStream();
                    bFormatter.Serialize(mStream, msgData);

                    // The object is binary-serialized, then base64-encoded so the XML formatter
                    // carries a plain string; 3 bytes become 4 characters.
                    genBody.Data = Convert.ToBase64String(mStream.ToArray());

                    // The header Description becomes the message label.
                    m_msq.Send(genBody, queue.Header.Description, MessageQueueTransactionType.Single);

                    if (mStream != null)
                        mStream.Close();
                    mStream = null;
                }

                return true;
            }
            catch (MessageQueueException)
            {
                // Only queue errors return false; elements sent before the error stay in the
                // queue.
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Regresa el numero de mensajes
        /// </summary>
        public int GetMessagesCount(EQueueHeader header)
        {
            try
            {
                InitializeQueue(header);
                // GetAllMessages reads without removing; any error, including an invalid header,
                // yields 0.
                return m_msq.GetAllMessages().Length;
            }
             catch
            {
                return 0;
            }

        }

        /// <summary>
        /// Regresa el primer mensaje
        /// </summary>
        public EQueue GetMessage(EQueueHeader header)
        {
            // This receives, and so removes, the first message.
            List<EQueue> eqList = GetMessages(header, 1);
            if (eqList != null && eqList.Count > 0)
                return eqList[0];
            else
                return null;
        }

        /// <summary>
        /// Recibe los mensajes de la cola especificada
        /// </summary>
        /// <returns>Lista de objetos EQueue recibidos</returns>
        public List<EQueue> GetMessages(EQueueHeader header, int top)
        {
            EQueue eq;
            Message message;
            List<EQueue> queueList = new List<EQueue>();

            try
            {
                InitializeQueue(header);

                //Lectura de la cola de mensajes: each message is received (and so removed) in turn,
                //which the enumerator's RemoveCurrent does on Windows but not under Mono's queues;
                //a short wait, as the RabbitMQ-backed queue hands on the next message after a moment

                for (int i = 0; i < top; i++)
                {
                    // Each returned EQueue carries exactly one data item; top of zero or less
                    // returns an empty list.
                    eq = new EQueue(header);

                    try
                    {
                        // Receive removes the message; when nothing arrives within 100 ms the
                        // timeout exception ends the loop.
                        message = m_msq.Receive(TimeSpan.FromMilliseconds(100));
                    }
                    catch
                    {
                        message = null;
                    }

                    if (message == null)
                        break;

                    // This reverses SendMessages' encoding: base64 text back to bytes, then binary
                    // deserialization.
                    byte[] blob = Convert.FromBase64String(((EGenericBody)message.Body).Data.ToString());
                    object msgData = bFormatter.Deserialize(new MemoryStream(blob));

                    eq.Body.AddData(msgData);
                    queueList.Add(eq);
                    message = null;
                    eq = null;
                }

                return queueList;
            }
            catch (MessageQueueException ex)
            {
                // A queue error returns whatever was collected before it.
                System.Console.WriteLine(ex.Message + ex.StackTrace);
                return queueList;
            }
            finally
            {
                queueList = null;
            }
        }

    }
}

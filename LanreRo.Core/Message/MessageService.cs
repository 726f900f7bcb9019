/*
 * Persists messages as JSON text inside DAO data objects, and each operation runs in its own
 * DBTransactionScope. Store serializes a DTO together with its sync status. Search, Get and
 * GetMessagesToBeSynchronized deserialize the stored JSON back into MessageDto. Remove deletes by
 * id. Ids are written as Guid but looked up by their string form.
 */
using LanreRo.Core.Cache.Contract.Dto;
using LanreRo.Core.Message.Contract;
using LanreRo.Core.Message.Contract.Dto;
using LanreRo.Core.Message.Dao.Contract;
using LanreRo.Core.Message.Dao.Contract.DataObject;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Calnetro.Core.Core.Cross.Db;

namespace LanreRo.Core.Message
{
    public class MessageService : IMessageService
    {

        private IMessageDao MessageDao { get; set; }

        public MessageService(IMessageDao messageDao)
        {
            this.MessageDao = messageDao;
        }

        public List<MessageDto> Search()
        {
            List<MessageDto> messages = new List<MessageDto>();

            using(DBTransactionScope tx = new DBTransactionScope())
            {
                // Every stored row is deserialized, and rows are not filtered by status here.
                foreach (Dao.Contract.DataObject.Message msg in this.MessageDao.Search())
                {
                    MessageDto m = JsonConvert.DeserializeObject<MessageDto>(msg.Value);
                    messages.Add(m);
                }
                // Complete is reached only after all rows deserialize, so an exception on any row
                // leaves the scope uncompleted.
                tx.Complete();

                return messages;
            }
        }

        public MessageDto Get(Guid id)
        {
            MessageDto message = null;

            using(DBTransactionScope tx = new DBTransactionScope())
            {
                // Find takes the Guid's default string form, the hyphenated 36-character text.
                Dao.Contract.DataObject.Message msg = MessageDao.Find(id.ToString());
                if(msg != null)
                {
                    message = JsonConvert.DeserializeObject<MessageDto>(msg.Value);
                }
            }

            return message;
        }

        public bool Store(MessageDto dto, SynchronizationStatus status = SynchronizationStatus.NotSynchronized)
        {
            using (DBTransactionScope tx = new DBTransactionScope())
            {
                Dao.Contract.DataObject.Message msg = new Dao.Contract.DataObject.Message();

                // An empty id gets a new Guid written back into the caller's DTO, so the caller
                // sees the id the message was stored under.
                if(dto.Id == Guid.Empty)
                {
                  dto.Id = Guid.NewGuid();
                }

                msg.ObjectId = dto.Id;


                
                // The status is saved as its int value, and GetMessagesToBeSynchronized queries by
                // that same int.
                msg.Status = (int) status;
                // Looping references are dropped during serialization instead of throwing.
                msg.Value = JsonConvert.SerializeObject(dto, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings() { Formatting = Formatting.Indented, ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                this.MessageDao.Save(msg);
                tx.Complete();

                // Returns true once Save and Complete finish without throwing.
                return true;
            }
        }

        public IList<MessageDto> GetMessagesToBeSynchronized()
        {
            using (DBTransactionScope tx = new DBTransactionScope())
            {
                // NotSynchronized selects messages waiting for synchronization; a null list gives an
                // empty result.
                IList<Dao.Contract.DataObject.Message> messages = MessageDao.ListOrdersByStatus((int)SynchronizationStatus.NotSynchronized);
                if (messages != null)
                {
                    return messages.Select(x => JsonConvert.DeserializeObject<MessageDto>(x.Value)).ToList();
                }
                else
                {
                    return new List<MessageDto>();
                }
            }
        }

        public bool Remove(Guid id)
        {
            using(DBTransactionScope tx = new DBTransactionScope())
            {
                // The lookup and the delete share one transaction scope.
                MessageDao.Delete(MessageDao.Find(id.ToString()));
                tx.Complete();
                return true;
            }
        }
    }
}

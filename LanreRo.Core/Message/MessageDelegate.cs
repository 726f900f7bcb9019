/*
 * Serves message operations and, for listing, detail, update and delete, chooses between a remote
 * JSON endpoint and the local message service based on network status. The message filter lives
 * only in local configuration under the "messagefilter" key, and a default filter is written on
 * construction when none is stored. Remote calls post to named actions and throw
 * JsonClientException on any non-OK status, and a server-accepted update is also written to the
 * local store. Local paths run on thread-pool tasks and read or write through the message service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanreRo.Core.Message.Contract;
using LanreRo.Core.Message.Contract.Dto;
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.Core;
using Calnetro.Core.Core.Dto;
using Calnetro.Core.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LanreRo.Core.Cache.Contract.Dto;
using Calnetro.Core.Core.Cross.Db;

namespace LanreRo.Core.Message
{
    public class MessageDelegate : BaseDelegate, IMessageDelegate
    {
        /// <summary>
        /// Resolved from the global resolver in the constructor rather than injected; because it is
        /// public and settable, it can be replaced after construction.
        /// </summary>
        public IMessageService MessageService { get; set; }

        /// <summary>
        /// Every filter read and write goes through this service under the "messagefilter" key.
        /// </summary>
        private IMaintainConfigurationService ConfigurationService { get; set; }

        public MessageDelegate(IMaintainConfigurationService config)
        {
            this.ConfigurationService = config;
            this.MessageService = Resolver.CurrentResolver.Resolve<IMessageService>();

            this.Initialize();
        }

        /// <summary>
        /// Writes a default MessageFilterDto only when no filter is configured, so a filter that is
        /// already stored survives re-construction.
        /// </summary>
        private async Task Initialize()
        {
            if(!this.ConfigurationService.IsConfigured("messagefilter"))
            {
                await this.SetFilter(new MessageFilterDto());
            }
        }

        /// <summary>
        /// Get the filter object used to filter message lists
        /// </summary>
        public async Task<MessageFilterDto> GetFilter()
        {
            // Reads only from local configuration, so the filter is available with or without a
            // network connection.
            return await this.DoLocallyGetFilter();
        }

        private async Task<MessageFilterDto> DoRemotelyGetFilter()
        {
            Result<MessageFilterDto> res = await this.JsonClient.RequestAsync<MessageFilterDto>(null, "Message.GetFilter", Method.Post);

            if (res.HttpStatusCode == ActionResultCode.OK)
            {
                if(await this.DoLocallySetFilter(res.Data))
                {
                    return res.Data;
                }
                else
                {
                    throw new JsonClientException(res.TextData, res.HttpStatusCode);
                }
            }
            else
            {
                throw new JsonClientException(res.TextData, res.HttpStatusCode);
            }
        }

        private async Task<MessageFilterDto> DoLocallyGetFilter()
        {
            return await Task.Factory.StartNew(() =>
            {
                return this.ConfigurationService.GetParsedConfig<MessageFilterDto>("messagefilter");
            });
        }

        /// <summary>
        /// Update the message filter
        /// </summary>
        public async Task<bool> SetFilter(MessageFilterDto filter)
        {
            // Persists locally only, and the bool returned is the configuration store's own
            // result.
            return await this.DoLocallySetFilter(filter);
        }

        private async Task<bool> DoRemotelySetFilter(MessageFilterDto filter)
        {
            Result<bool> res = await this.JsonClient.RequestAsync<bool>(filter, "Message.SetFilter", Method.Post);

            if(res.HttpStatusCode == ActionResultCode.OK)
            {
                if(await Task.Factory.StartNew(() =>
                {
                    return ConfigurationService.Store(JObject.FromObject(res.Data), "messagefilter");
                })) {
                    return res.Data;
                }
                else
                {
                    throw new JsonClientException(res.TextData, res.HttpStatusCode);
                }
            }
            else
            {
                throw new JsonClientException(res.TextData, res.HttpStatusCode);
            }
        }

        private async Task<bool> DoLocallySetFilter(MessageFilterDto filter)
        {
            return await Task.Factory.StartNew(() =>
            {
                // ReferenceLoopHandling.Ignore skips a property that would loop back into the
                // graph instead of raising an error during JObject conversion.
                JsonSerializer jsonSerializer = JsonSerializer.Create(new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

                // Uses the same key that Initialize checks and DoLocallyGetFilter reads.
                return ConfigurationService.Store(JObject.FromObject(filter, jsonSerializer), "messagefilter");
            });
        }

        /// <summary>
        /// List messages
        /// </summary>
        public async Task<MessageSearchResultDto> List(DateTime? from = null, bool isSync = false, bool useFilter = true, int offset = 0, int count = 12)
        {
            // When GetNetworkStatus(true) reports online, the server answers and local storage is
            // not consulted at all.
            if (await this.GetNetworkStatus(true))
            {
                return await this.DoRemotelyList(from, isSync, useFilter, offset, count);
            }
            else
            {
                return await this.DoLocallyList(from, isSync, useFilter, offset, count);
            }
        }

        private async Task<MessageSearchResultDto> DoRemotelyList(DateTime? from, bool isSync, bool useFilter, int offset, int count)
        {
            // The anonymous object's property names become the JSON fields that the Message.List
            // action receives.
            var values = new { From = from, IsSync = isSync, UseFilter = useFilter, Offset = offset, Count = count };
            var res = await this.JsonClient.RequestAsync<MessageSearchResultDto>(values, "Message.List", Method.Post);

            if(res.HttpStatusCode == ActionResultCode.OK)
            {
                return await Task.Run(() =>
                {
                    return res.Data;
                });
            }
            else
            {
                // A failed remote call throws with the response text and status and does not fall
                // back to local data.
                throw new JsonClientException(res.TextData, res.HttpStatusCode);
            }
        }

        private async Task<MessageSearchResultDto> DoLocallyList(DateTime? from, bool isSync, bool useFilter, int offset, int count)
        {
            return await Task.Run(async () =>
            {
                MessageSearchResultDto res = new MessageSearchResultDto();

                // Loads every stored message before filtering and sorting.
                res.Messages = this.MessageService.Search();

                // With useFilter, the stored filter's IsFilterActive flag is copied into the
                // result and the list is replaced by DoFilter's output.
                if (useFilter)
                {
                    MessageFilterDto filter = await this.GetFilter();

                    res.IsFilterActive = filter.IsFilterActive;

                    res.Messages = this.DoFilter(res.Messages.AsQueryable(), filter);
                }

                // Newest first, by CreatedDate.
                res.Messages = res.Messages.OrderByDescending(x => x.CreatedDate).ToList();
                // Offset and Total are both set to the size of the whole list, so a local call
                // returns every stored message in one result.
                res.Offset = res.Messages.Count;
                res.Total = res.Messages.Count;

                return res;
            });
        }

        private List<MessageDto> DoFilter(IQueryable<MessageDto> messages, MessageFilterDto filter)
        {
            var query = messages;
            return query.Where(x => true).ToList();
        }

        /// <summary>
        /// Get the details of a message
        /// </summary>
        public async Task<MessageDto> Detail(Guid? id = null)
        {
            // Uses the same online/offline split as List.
            if(await this.GetNetworkStatus(true))
            {
                return await this.DoRemotelyDetail(id);
            }
            else
            {
                return await this.DoLocallyDetail(id);
            }
        }

        private async Task<MessageDto> DoRemotelyDetail(Guid? id)
        {
            // A null id is sent as Guid.Empty, so the server always receives an Id field.
            var values = new { Id = id.HasValue ? id.Value : Guid.Empty };
            var res = await this.JsonClient.RequestAsync<MessageDto>(values, "Message.Detail", Method.Post);

            if(res.HttpStatusCode == ActionResultCode.OK)
            {
                return res.Data;
            }
            else
            {
                throw new JsonClientException(res.TextData, res.HttpStatusCode);
            }
        }

        private async Task<MessageDto> DoLocallyDetail(Guid? id)
        {
            // Only a non-empty id is looked up. A null or empty id produces a fresh, unsaved
            // message with Guid.Empty and the current UTC time, and Store later gives that message
            // a new Guid.
            if (id.HasValue && id != Guid.Empty)
            {
                return await Task.Factory.StartNew(() =>
                {
                    // Returns null when no message is stored under the id.
                    return this.MessageService.Get(id.Value);
                });
            }
            else
            {
                MessageDto message = new MessageDto();

                message.Id = Guid.Empty;
                message.CreatedDate = DateTime.UtcNow;

                return message;
            }
        }

        /// <summary>
        /// Update or create a message
        /// </summary>
        public async Task<MessageActionResultDto> Update(MessageDto message)
        {

            if (await this.GetNetworkStatus(true))
            {
                return await this.DoRemotelyUpdate(message);
            }
            else
            {
                return await this.DoLocallyUpdate(message);
            }
        }

        private async Task<MessageActionResultDto> DoRemotelyUpdate(MessageDto message)
        {
            var res = await this.JsonClient.RequestAsync<MessageActionResultDto>(message, "Message.Update", Method.Post);

            if(res.HttpStatusCode == ActionResultCode.OK)
            {
                // A message the server accepts is saved locally as NotSynchronized through Save,
                // so the caller receives Save's result and not the server's result object.
                if(res.Data.IsValid)
                {
                    return await this.Save(res.Data.Message);
                }
                else
                {
                    // A rejected message is returned as the server sent it, and nothing is stored.
                    return res.Data;
                }


            }
            else
            {
                throw new JsonClientException(res.TextData, res.HttpStatusCode);
            }
        }

        private async Task<MessageActionResultDto> DoLocallyUpdate(MessageDto message)
        {
            return await Task.Run(async () =>
            {
                // Offline updates are stored as NotSynchronized, which is the status
                // GetMessagesToBeSynchronized later selects.
                return await this.Save(message);
            });
        }

        private async Task<MessageActionResultDto> Save(MessageDto message)
        {

            // Store replaces a Guid.Empty id with a new Guid on this same object, so the Id in the
            // result is the one it was stored under.
            if (this.MessageService.Store(message, SynchronizationStatus.NotSynchronized))
            {
                return new MessageActionResultDto() { Id = message.Id, IsValid = true, Message = message };
            }
            else
            {
                // A failure result carries no Id and no message.
                return new MessageActionResultDto() { IsValid = false };
            }
        }

        /// <summary>
        /// Delete the given message
        /// </summary>
        public async Task<ActionResultDto> Delete(Guid id)
        {
            if (await this.GetNetworkStatus(true))
            {
                return await this.DoRemotelyDelete(id);
            }
            else
            {
                return await this.DoLocallyDelete(id);
            }
        }

        private async Task<ActionResultDto> DoRemotelyDelete(Guid id)
        {
            var values = new { Id = id };
            var res = await this.JsonClient.RequestAsync<ActionResultDto>(values, "Message.Delete", Method.Post);

            if(res.HttpStatusCode == ActionResultCode.OK)
            {
                return res.Data;
            }
            else
            {
                throw new JsonClientException(res.TextData, res.HttpStatusCode);
            }
        }

        private async Task<ActionResultDto> DoLocallyDelete(Guid id)
        {
            // IsValid mirrors the boolean that the message service's Remove returns.
            return new ActionResultDto() { IsValid = this.MessageService.Remove(id) };
        }
    }
}

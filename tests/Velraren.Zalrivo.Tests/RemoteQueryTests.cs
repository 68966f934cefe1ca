using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Queries;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    public class RemoteQueryTests
    {
        private static readonly DateTime Start = new DateTime(2012, 5, 1, 8, 0, 0);

        private static List<SystemMessage> CreateMessages()
        {
            var messages = new List<SystemMessage>();
            for (int i = 0; i < 8; i++)
            {
                messages.Add(new SystemMessage
                {
                    MessageId = Guid.NewGuid(),
                    MessageSubject = "Message " + i,
                    Source = i % 2 == 0 ? SystemMessageSource.Scheduler : SystemMessageSource.Mirror,
                    MessageLevel = i % 4,
                    IsRead = i == 6,
                    EndDateTime = Start.AddHours(i),
                });
            }
            return messages;
        }

        /// <summary>
        /// Sends the query the way the console does: serialized with the data contract serializer
        /// and read back on the other side.
        /// </summary>
        private static RemoteQuery Send(RemoteQuery query)
        {
            var serializer = new DataContractSerializer(typeof(RemoteQuery));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, query);
                stream.Position = 0;
                return (RemoteQuery)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void FilteredSortedQueryRunsOnTheReceivingSide()
        {
            // Captured values, as the console's filters capture the selected items; the level is
            // sent as a SystemMessageLevel, which RemoteQuery lists as a known type.
            var level = SystemMessageLevel.Error;
            var source = SystemMessageSource.Scheduler;
            IQueryable<SystemMessage> query = new RemoteQueryable<SystemMessage>()
                .Where(m => !m.IsRead && (m.MessageLevel == (int)level || m.Source == source))
                .OrderByDescending(m => m.EndDateTime);
            var sent = new RemoteQuery { PagingInfo = new PagingInfo(1, 3), EditableExpression = query.Expression.ToEditableExpression() };

            var received = Send(sent);
            var page = received.Apply(CreateMessages().AsQueryable()).Paginate(received.PagingInfo).ToList();

            // Messages 0, 2 and 4 come from the scheduler, 3 and 7 are errors, 6 is read.
            Assert.Equal(new[] { "Message 7", "Message 4", "Message 3" }, page.Select(m => m.MessageSubject).ToArray());
        }
    }
}

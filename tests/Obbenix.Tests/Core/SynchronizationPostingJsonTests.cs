using System.Collections.Generic;
using Newtonsoft.Json;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Xunit;

namespace Obbenix.Tests.Core
{
	/// <summary>
	/// Die Vorschau der Kontensynchronisation kommt als JSON zum Client (MessageProxy / ObbenixProxyClient, beide
	/// JsonConvert ohne Einstellungen): die Befunde einer Buchung müssen mit Art und Einzelheiten ankommen.
	/// </summary>
	public class SynchronizationPostingJsonTests
	{
		[Fact]
		public void ThePostingErrorsOfAPreviewComeBackWithTheirKindAndDetails()
		{
			IList<SynchronizationPosting> sent = new List<SynchronizationPosting>
			{
				new SynchronizationPosting
				{
					AccountCode = "1020", Amount = 12.5m, DocNum = 7,
					PostingErrors = new IPostingError[] { new DifferentAccount("1020", "1021"), new InvalidVat("U77"), new NotRecognized() }
				}
			};

			var received = JsonConvert.DeserializeObject<IList<SynchronizationPosting>>(JsonConvert.SerializeObject(sent));

			IPostingError[] errors = received[0].PostingErrors;
			Assert.Equal(3, errors.Length);
			Assert.Equal("1020 / 1021", Assert.IsType<DifferentAccount>(errors[0]).ErrorDetails);
			Assert.Equal("U77", Assert.IsType<InvalidVat>(errors[1]).ErrorDetails);
			Assert.IsType<NotRecognized>(errors[2]);
			Assert.Equal(PostingErrorState.ERROR, errors.GetPostingState());
			Assert.Equal(7, received[0].DocNum);
		}
	}
}

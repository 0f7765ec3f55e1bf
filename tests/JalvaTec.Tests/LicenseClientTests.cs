/*
 * Runs the licence client code against the MariaDB licence database and the refusing licence
 * server from the shared fixture. xUnit builds a new instance for every test, so the constructor
 * empties the licence tables before each one. One test lets the manager's background thread make a
 * short pass, then checks that no statistic became processed and the saved lot is still pending.
 * The other passes a saved lot straight to the helper, then checks that the server was called and
 * the lot is still queued.
 */
using System;
using System.Reflection;
using System.Threading;
using JalvaTec.License.Client.Controller;
using JalvaTec.License.Client.Manager;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// L3: the licence client service (020's manager) on MariaDB, with the refusing server.
    /// </summary>
    [Collection("Licence")]
    public class LicenseClientTests
    {
        private readonly LicenceFixture _fixture;

        public LicenseClientTests(LicenceFixture fixture)
        {
            _fixture = fixture;
            // Each test seeds its own rows, so the counts below start from empty tables.
            LicenceFixture.Clean();
        }

        /// <summary>
        /// A minimal statistics-send request with a new GUID and an empty statistics body, enough
        /// for SaveLotTransmission to store one lot.
        /// </summary>
        private static CrossTalkMessage Lot()
        {
            return new CrossTalkMessage
            {
                CrossTalkHeader = new CrossTalkHeader
                {
                    ProcessCode = (int)ProcessCodeEnum.StatisticsSend,
                    MessageType = (int)MessageTypeEnum.License,
                    ExchangePattern = (byte)ExchangePatternEnum.Request,
                    GUID = Guid.NewGuid(),
                    DateTime = DateTime.Now
                },
                CrossTalkBody = new CrossTalkBody { LicenseStatistcs = new StatisticsXml() }
            };
        }

        // L3: a pass of the client service leaves pending statistics and packed lots in place while
        // no licence is activated.
        [Fact]
        public void ClientService_Pass_KeepsStatisticsAndLots()
        {
            LicenceFixture.Execute("INSERT INTO TBSTATISTICS (EMISSIONDATE, CNPJ, MODEL, SERIE, DOCNUM, CUF, KIND, STATISTICSDATE, DOCTYPE, PROCESSED, ABORTED, TPAMB, CNPJSTR) " +
                                   "VALUES (NOW(), 11222333000181, 57, 1, 1, 35, 0, NOW(), 0, 0, 0, 1, '11222333000181')");
            new ClientServiceControllerImpl().SaveLotTransmission(Lot());
            var manager = new LicenseClientManager();

            manager.Start();
            // Gives the thread three seconds for a pass. Stop alone does not show the thread has
            // ended, so its private thread field is read by reflection and joined for up to 60 s.
            Thread.Sleep(3000);
            manager.Stop();
            var thread = (Thread)typeof(LicenseClientManager).GetField("_mainThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)));

            // One unprocessed statistic was inserted and one lot saved: none may turn PROCESSED =
            // 1, and the lot must remain at STATUS 0.
            Assert.Equal(0L, Convert.ToInt64(LicenceFixture.Scalar("SELECT COUNT(*) FROM TBSTATISTICS WHERE PROCESSED = 1")));
            Assert.Equal(1L, Convert.ToInt64(LicenceFixture.Scalar("SELECT COUNT(*) FROM TBLICENSETRANSMISSION WHERE STATUS = 0")));
        }

        // L3: the server refuses a packed lot, so it is not marked sent.
        [Fact]
        public void Server_RefusesLot()
        {
            var controller = new ClientServiceControllerImpl();
            controller.SaveLotTransmission(Lot());
            var lot = controller.GetLotForTransmission()[0];
            var helper = new ClientManagerHelper(JalvaTec.License.Log.LogManager.GetLogger("test"), controller);
            // The request count is taken first, so a larger count afterwards proves
            // VerifyWSProcessError reached the server.
            var before = _fixture.Server.Requests;

            // Returns false on the refusal; the lot is then still returned by
            // GetLotForTransmission.
            Assert.False(helper.VerifyWSProcessError(lot.CrossTalkEmission, null));
            Assert.True(_fixture.Server.Requests > before);
            Assert.Single(controller.GetLotForTransmission());
        }
    }
}

/*
 * Integration tests for four DAOs of the New Core on the MariaDB schema. Each test builds a
 * session factory and opens a SessionScope that binds one session to the thread. It seeds rows by
 * raw SQL through that session, calls the DAO with the same factory and asserts on what it
 * returns. The DAO and the raw SQL share the bound session, so seeded rows and DAO writes meet
 * without a commit.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Batch;
using JalvaTec.eForms.New.Core.Business.NHibernate.DAO.ContingencySeries;
using JalvaTec.eForms.New.Core.Business.NHibernate.DAO.OutputConnection;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>022: a DAO of the New Connector on MariaDB, in the session a scope binds to the thread.</summary>
    [Collection("New Core database")]
    public class NHibernateDAOTests
    {
        [Fact]
        public void ParametersDaoStoresAConfigAndReadsItBackByType()
        {
            // The factory is disposed after the scope, because the using blocks unwind innermost
            // first.
            using (var factory = NHibernateSessionFactoryTests.BuildSessionFactory())
            using (new SessionScope(factory, true))
            {
                var dao = new ParametersDAOImpl { SessionFactory = factory };
                var cold = new ParametersColdVO();
                cold.XmlObject.ServerId = "cte-cold-server";
                cold.XmlObject.CompactCold = true;
                dao.Create(cold);

                // Passing false asks for the session already bound by the scope, not a new one, so
                // this is the session the DAO wrote through.
                var session = SessionFactoryUtils.GetSession(factory, false);
                // Flushing pushes the DAO's pending insert to the database before the cache is
                // cleared.
                session.Flush();
                // Clearing empties the session cache, so GetConfig must load the row from the
                // database. Otherwise it could hand back the very instance just created, and the
                // asserts would compare the object with itself.
                session.Clear();

                // GetConfig picks the row by the requested type alone, with no id passed.
                var loaded = dao.GetConfig<ParametersColdVO>();
                Assert.Equal(cold.Id, loaded.Id);
                Assert.Equal("cte-cold-server", loaded.XmlObject.ServerId);
                Assert.True(loaded.XmlObject.CompactCold);

                dao.Delete(loaded);
                session.Flush();
                // After the delete is flushed, no config of this type remains, and GetConfig
                // returns null.
                Assert.Null(dao.GetConfig<ParametersColdVO>());
            }
        }

        [Fact]
        public void EventBatchDaoReadsTheLotsOfAJobInTheAskedStatus()
        {
            using (var factory = NHibernateSessionFactoryTests.BuildSessionFactory())
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                session.CreateSQLQuery("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('cte-event-lots', 4)").ExecuteUpdate();
                // LAST_INSERT_ID reads the auto-increment id on the same connection, which gives
                // the job just inserted.
                var jobId = System.Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
                // Two lots of one job with LOTSTATUS 1 and 2. The assert below expects Sent to
                // match only the status-1 lot, 9001.
                session.CreateSQLQuery("INSERT INTO TBLOTS (LOTID, JOBID, CREATEDATE, LOTSTATUS) VALUES (9001, :job, NOW(), 1), (9002, :job, NOW(), 2)")
                    .SetParameter("job", jobId).ExecuteUpdate();

                var sent = new EventBatchDAOImpl { SessionFactory = factory }.GetEventsBatchesByJobAndStatus(jobId, BatchStatusEnum.Sent);

                Assert.Equal(9001, Assert.Single(sent).Id);
                // Lots are deleted before their job.
                session.CreateSQLQuery("DELETE FROM TBLOTS WHERE JOBID = :job").SetParameter("job", jobId).ExecuteUpdate();
                session.CreateSQLQuery("DELETE FROM TBNDDJOB WHERE ID = :job").SetParameter("job", jobId).ExecuteUpdate();
            }
        }

        [Fact]
        public void FormsConnectionDaoFindsOnlyTheFormsConnectionsAJobOutputs()
        {
            using (var factory = NHibernateSessionFactoryTests.BuildSessionFactory())
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                var ids = new long[2];
                // Each forms connection is a TBCONNECTION row plus a TBFORMCONNECTION row that
                // reuses its generated id.
                for (int i = 0; i < 2; i++)
                {
                    session.CreateSQLQuery("INSERT INTO TBCONNECTION (NAME) VALUES (:name)").SetParameter("name", "forms-" + i).ExecuteUpdate();
                    ids[i] = System.Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
                    session.CreateSQLQuery("INSERT INTO TBFORMCONNECTION (ID, DESTADDRESS, PRINTDIRECT) VALUES (:id, '127.0.0.1:9100', 1)").SetParameter("id", ids[i]).ExecuteUpdate();
                }
                // only the first is a job's output
                session.CreateSQLQuery("INSERT INTO TBNDDLINKCOMPONENT (KIND, OUTPUTID) VALUES (1, :id)").SetParameter("id", ids[0]).ExecuteUpdate();

                // Only a connection whose id appears as OUTPUTID in TBNDDLINKCOMPONENT should come
                // back. Connection ids[1] has no link row, so the result holds a single entry.
                var active = new FormsConnectionDAOImpl { SessionFactory = factory }.FindAllActiveFormsConnections();

                Assert.Equal(ids[0], Assert.Single(active).Id);
                Assert.Equal("127.0.0.1:9100", active[0].DestAddress);
                // These deletes clear the whole link and forms tables, not just this test's rows.
                session.CreateSQLQuery("DELETE FROM TBNDDLINKCOMPONENT").ExecuteUpdate();
                session.CreateSQLQuery("DELETE FROM TBFORMCONNECTION").ExecuteUpdate();
                session.CreateSQLQuery("DELETE FROM TBCONNECTION WHERE NAME LIKE 'forms-%'").ExecuteUpdate();
            }
        }

        [Fact]
        public void ContingencySeriesDaoFindsAReservedSeriesOnlyInTheAskedActiveState()
        {
            using (var factory = NHibernateSessionFactoryTests.BuildSessionFactory())
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                // The helper splits the 14-digit tax number into base, order and check digit.
                // Those parts fill the split columns the DAO queries.
                var cnpj = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa("11222333000181");
                // the split tax-number columns of setup/schema/eforms_updates.sql, which the DAO queries
                session.CreateSQLQuery("ALTER TABLE TBCONTINGENCYSERIES ADD COLUMN IF NOT EXISTS CNPJBASE BIGINT, ADD COLUMN IF NOT EXISTS CNPJORDEM INT, "
                    + "ADD COLUMN IF NOT EXISTS CNPJDV SMALLINT, ADD COLUMN IF NOT EXISTS CNPJSTR VARCHAR(14)").ExecuteUpdate();
                // an inactive reservation of series 901 for CTe
                session.CreateSQLQuery("INSERT INTO TBCONTINGENCYSERIES (CNPJ, KIND, ORIGINALSERIE, CONTINGENCYSERIE, EMISSIONTYPE, CURRENTNUMBER, ACTIVE, CNPJBASE, CNPJORDEM, CNPJDV) "
                    + "VALUES (11222333000181, 1, 1, 901, 0, 0, 0, :b, :o, :d)")
                    .SetParameter("b", cnpj.CnpjBase.Value).SetParameter("o", cnpj.CnpjOrdem.Value).SetParameter("d", (int)cnpj.CnpjDv.Value).ExecuteUpdate();
                // The seeded row has ACTIVE 0.
                var dao = new ContingencySeriesDAOImpl { SessionFactory = factory };

                // The last argument is matched against ACTIVE, so asking for an active series
                // finds nothing and asking for an inactive one finds the row.
                bool active = dao.ExistsContingencySerie("11222333000181", 901, ContingencySeriesTypeEnum.CTe, true);
                bool inactive = dao.ExistsContingencySerie("11222333000181", 901, ContingencySeriesTypeEnum.CTe, false);
                // The seeded row is deleted before the asserts, so it is gone even if one of them
                // fails.
                session.CreateSQLQuery("DELETE FROM TBCONTINGENCYSERIES WHERE CONTINGENCYSERIE = 901").ExecuteUpdate();

                Assert.False(active);
                Assert.True(inactive);
            }
        }
    }
}

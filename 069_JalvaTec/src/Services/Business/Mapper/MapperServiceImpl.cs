/*
 * Stores, reads and validates mapper records through the job DAO. Every data method takes the
 * provider from the shared DatabaseContext singleton and creates a connection scoped to a using
 * block. It then casts the DAO it gets to IJobDAO and makes one DAO call, so no connection or
 * state outlives a call. The two readers that return MapperVO turn each row into a VO and then
 * load its form through a new FormServiceImpl. CheckMapper only validates and touches no data.
 */
using JalvaTec.Services.Business.Form;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.DAO;
using System.Data;
using System;

namespace JalvaTec.Services.Business.Mapper
{
	class MapperServiceImpl : IMapperService, JalvaTec.Core.Service.IBusinessService
	{

        public int AddMapper(MapperVO Mapper)
        {
            JalvaTec.Core.DAL.IProvider Provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = Provider.CreateConnection())
            {
                IJobDAO jobDao = (IJobDAO)Provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDao.AddMapper(Mapper);
            }
        }

        public System.Collections.Generic.List<MapperVO> GetMappers()
        {
            System.Collections.Generic.List<MapperVO> mappers = new System.Collections.Generic.List<MapperVO>();
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                DataSet ds = jobDAO.GetMapper(InitField.iNumberOpt);

                // The DAO is given InitField.iNumberOpt where GetMapper gives a real id. Which
                // rows come back is decided by the DAO, and every row in the first table becomes
                // one mapper.
                foreach (DataRow dRow in ds.Tables[0].Rows)
                {
                    MapperVO mapper = new MapperVO();

                    // Direct casts unbox, so each column must hold exactly an int or a string. A
                    // DBNull, or for example a long id, throws InvalidCastException here, unlike
                    // the Convert calls in GetMapper.
                    mapper.id			= (int)dRow["id"];
                    mapper.name			= (string)dRow["name"];
                    mapper.mapperData	= (string)dRow["mapperdata"];
                    mapper.formid		= (int)dRow["formid"];

                    // There is one form lookup per row, so a list of 20 mappers costs 20 extra
                    // GetForm calls after the mapper query.
                    FormServiceImpl formServiceImpl = new FormServiceImpl();
                    mapper.form = formServiceImpl.GetForm(mapper.formid);

                    mappers.Add(mapper);
                }
            }

            return mappers;
        }

        public MapperVO GetMapper(int id)
        {
            MapperVO mapper = new MapperVO();

            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                DataSet ds = jobDAO.GetMapper(id);
                
                // Only the first row is read, and an id with no row makes Rows[0] throw before any
                // field is set.
                DataRow dRow = ds.Tables[0].Rows[0];

                mapper.id = Convert.ToInt32(dRow["id"]);
                mapper.name = Convert.ToString(dRow["name"]);
                // Convert accepts any convertible column type, and Convert.ToString turns a DBNull
                // into an empty string.
                mapper.mapperData = Convert.ToString(dRow["mapperdata"]);
                mapper.formid = Convert.ToInt32(dRow["formid"]);

                FormServiceImpl formServiceImpl = new FormServiceImpl();
                mapper.form = formServiceImpl.GetForm(mapper.formid);
            }

            return mapper;
        }


        /// <summary>
        /// Hands back the DAO's DataSet unmapped; a DataSet keeps its rows after the connection is
        /// disposed.
        /// </summary>
        public DataSet GetMappers(int id)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.GetMapper(id);
            }
        }

        public void CheckMapper(MapperVO mapper)
        {
            if (string.IsNullOrEmpty(mapper.name))
            {               
                throw new BusinessException("O nome do mapeador deve estar preenchido");
            }

            // An int's ToString is never empty, so this test comes down to formid == -1: formid 0
            // passes and -1 throws.
            if (string.IsNullOrEmpty(mapper.formid.ToString()) || int.Parse(mapper.formid.ToString()) == -1)
            {
                throw new BusinessException("Os dados do form devem estar preenchidos");
            }

            if (string.IsNullOrEmpty(mapper.mapperData))
            {
                throw new BusinessException("Os dados do mapeador devem estar preenchidos");
            }
        }

        public void RemoveMapper(int mapperId)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                jobDAO.RemoveMapper(mapperId);
            }
        }

        public void UpdateMapper(MapperVO mapper)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                jobDAO.SetMapper(mapper);
            }
        }

    }
}

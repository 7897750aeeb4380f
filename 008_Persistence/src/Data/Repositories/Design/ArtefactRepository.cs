/*
 * Reads and writes artefact rows through stored procedures, mapping each row to an ArtefactDTO or,
 * for the tree fetch, to nested ArtefactTreeNodeDTO nodes. Every public method builds a
 * stored-procedure command, adds an integer return-value parameter, runs it and turns the
 * procedure's return code into either success (0) or a typed exception. Reads run inside a
 * transaction scope that is completed only after a zero code. Inserts and updates copy the
 * identifier and timestamps the procedure writes back into the DTO passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core;
using CalneDor.Core.Design;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Persistence.MSSQL.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    /// <summary>
    /// Keeps no per-call state; each method creates and disposes its own connection reference and
    /// command.
    /// </summary>
    public class ArtefactRepository : IArtefactRepository
    {
        /// <summary>
        /// Used on every call to look up the connection string by name; see GetConnectionManager.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactRepository(
        ConnectionAddressManager addressManager
        )
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Returns every row the list procedure yields for one design version, loaded with the
        /// lightweight field set; no rows gives an empty list, not null.
        /// </summary>
        public async Task<IList<ArtefactDTO>> FetchListAsync(int designVersionId)
        {
            var list = new List<ArtefactDTO>();

            // The scope is disposed at method exit; because Complete runs only after a zero return
            // code, any exception thrown before it leaves the scope uncompleted.
            using var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction();
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spArtefactList_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);

            AddReturnParameter(cmd);

            // The reader must be closed before @ReturnValue is read, since SqlClient fills output
            // and return values only once the result set is closed; this using block ends before
            // that read for that reason.
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                while (dr.Read())
                    list.Add(LoadDTO(dr, Fieldset.LightweightList));

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            // Return code rule shared by the procedures here: 0 success, 1 unknown database error,
            // 2 wrong row count, any other value unexpected. The position of default among the
            // cases has no effect.
            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: break;
            }

            ts.Complete();

            return list;
        }

        /// <summary>
        /// Builds a forest for one design version: rows with no parent become roots and every other
        /// row is attached under its parent as soon as it is read.
        /// </summary>
        public async Task<IList<ArtefactTreeNodeDTO>> FetchTreeAsync(int designVersionId)
        {
            var tree = new List<ArtefactTreeNodeDTO>();

            using var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction();
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spArtefactTree_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);

            AddReturnParameter(cmd);

            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
                while (dr.Read())
                {
                    // Each row is placed immediately, so its parent must already have appeared in
                    // an earlier row of the result.
                    var node = LoadTreeNodeDTO(dr);
                    AddToTree(tree, node);
                }
            }

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: break;
            }

            ts.Complete();

            return tree;
        }


        /// <summary>
        /// Returns the artefact with all fields, or null when the procedure yields no row; only the
        /// first row is read. The return code is still checked, so a non-zero code throws even
        /// after a row was read.
        /// </summary>
        public async Task<ArtefactDTO?> FetchAsync(int artefactId)
        {
            ArtefactDTO? data = null;

            using var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction();
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spArtefact_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@ArtefactId", artefactId);
            AddReturnParameter(cmd);

            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                if (dr.Read())
                    data = LoadDTO(dr, Fieldset.All);

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: break;
            }

            ts.Complete();

            return data;
        }

        /// <summary>
        /// Mutates and returns the same DTO instance with the values the procedure wrote back.
        /// Unlike the reads, no transaction scope is created here.
        /// </summary>
        public async Task<ArtefactDTO> InsertAsync(ArtefactDTO data)
        {
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spArtefact_Insert";
            cmd.CommandType = CommandType.StoredProcedure;

            AddInsertParametersWithValues(cmd, data);

            await cmd.ExecuteNonQueryAsync();

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: UpdateDTOForManagedFields(cmd, data); break;
            }

            return data;
        }

        /// <summary>
        /// Same flow as InsertAsync, with one more code: 3 is mapped to ConcurrencyException.
        /// </summary>
        public async Task<ArtefactDTO> UpdateAsync(ArtefactDTO data)
        {
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spArtefact_Update";
            cmd.CommandType = CommandType.StoredProcedure;

            AddUpdateParametersWithValues(cmd, data);

            await cmd.ExecuteNonQueryAsync();

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                case 3: throw new ConcurrencyException();
                default: throw new UnknownReturnValueException();
                case 0: UpdateDTOForManagedFields(cmd, data); break;
            }

            return data;
        }

        /// <summary>
        /// Deletes by identifier and returns nothing; success is judged only by the return code.
        /// </summary>
        public async Task DeleteAsync(int artefactId)
        {
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spArtefact_Delete";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@ArtefactId", artefactId);
            AddReturnParameter(cmd);

            await cmd.ExecuteNonQueryAsync();

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: break;
            }
        }

        /// <summary>
        /// Chooses how many columns LoadDTO reads: LightweightList stops after the common group, so
        /// the list procedure's rows are read only for those columns.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// SafeDataReader turns database nulls into defaults, so a null ParentArtefactId or
        /// DataStructureId reads as 0, the same value the parameter code below sends back as NULL.
        /// </summary>
        private ArtefactDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var data = new ArtefactDTO();

            data.ArtefactId = dr.GetInt32("ArtefactId");
            data.DesignVersionId = dr.GetInt32("DesignVersionId");
            data.ArtefactName = dr.GetString("ArtefactName");
            // The id byte is cast straight to the enum, so an id with no matching member still
            // yields an enum value without error.
            data.ArtefactType = (ArtefactTypes)dr.GetByte("ArtefactTypeId");
            data.ParentArtefactId = dr.GetInt32("ParentArtefactId");
            data.ArtefactTemplateId = dr.GetInt32("ArtefactTemplateId");
            data.ArtefactTemplateName = dr.GetString("ArtefactTemplateName");
            data.DataStructureId = dr.GetInt32("DataStructureId");
            data.DataStructureName = dr.GetString("DataStructureName");

            if (fieldset == Fieldset.All)
            {
                data.ParentArtefactName = dr.GetString("ParentArtefactName");
                data.ArtefactSummary = dr.GetString("ArtefactSummary");
                data.ArtefactDetails = dr.GetString("ArtefactDetails");
                data.OutputNamingTemplate = dr.GetString("OutputNamingTemplate");
                data.GenerationBehaviour = (GenerationBehaviours)dr.GetByte("GenerationBehaviourId");
                data.LastGeneratedAt = dr.GetDateTime("LastGeneratedAt");
                data.Sequence = dr.GetInt32("Sequence");
                data.CreatedAt = dr.GetDateTime("CreatedAt");
                data.CreatedBy = dr.GetString("CreatedBy");
                data.UpdatedAt = dr.GetDateTime("UpdatedAt");
                data.UpdatedBy = dr.GetString("UpdatedBy");
            }

            return data;
        }

        /// <summary>
        /// Reads only the columns a tree node needs; Children is not set here and is filled by
        /// AddToTree.
        /// </summary>
        private ArtefactTreeNodeDTO LoadTreeNodeDTO(SafeDataReader dr)
        {
            return new ArtefactTreeNodeDTO()
            {
                ArtefactId = dr.GetInt32("ArtefactId"),
                ParentArtefactId = dr.GetInt32("ParentArtefactId"),
                ArtefactName = dr.GetString("ArtefactName"),
                ArtefactType = (ArtefactTypes)dr.GetByte("ArtefactTypeId"),
                ArtefactSummary = dr.GetString("ArtefactSummary")
            };
        }

        /// <summary>
        /// Parent id 0, which is how a NULL parent reads, marks a root. Example: rows (1, parent
        /// 0), (2, parent 1), (3, parent 2) give root 1 holding 2, which holds 3.
        /// </summary>
        private void AddToTree(IList<ArtefactTreeNodeDTO> tree, ArtefactTreeNodeDTO newNode)
        {
            if (newNode.ParentArtefactId == 0)
            {
                tree.Add(newNode);
                return;
            }

            // The search starts from the roots each time, so every non-root row costs a walk over
            // the nodes placed so far.
            var parent = FindNodeById(tree, newNode.ParentArtefactId);
            parent.Children.Add(newNode);
        }

        /// <summary>
        /// Depth-first, pre-order search; returns the first node with the id, or null when none
        /// matches.
        /// </summary>
        private ArtefactTreeNodeDTO? FindNodeById(IList<ArtefactTreeNodeDTO> nodes, int artefactId)
        {
            foreach (var node in nodes)
            {
                if (node.ArtefactId == artefactId)
                    return node;

                var found = FindNodeById(node.Children, artefactId);
                if (found != null)
                    return found;
            }

            return null;
        }

        /// <summary>
        /// Insert and update send the same parameter set; these wrappers only delegate.
        /// </summary>
        private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactDTO data)
        {
            cmd.Parameters.AddWithValue("@ArtefactId", data.ArtefactId);
            cmd.Parameters["@ArtefactId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@DesignVersionId", data.DesignVersionId);
            cmd.Parameters.AddWithValue("@ArtefactName", data.ArtefactName);
            cmd.Parameters.AddWithValue("@ArtefactTypeId", data.ArtefactType);

            // 0 means no parent and is sent as NULL, typed explicitly because DBNull gives
            // AddWithValue no type to infer.
            if (data.ParentArtefactId == 0)
                cmd.Parameters.Add("@ParentArtefactId", SqlDbType.Int).Value = DBNull.Value;
            else
                cmd.Parameters.AddWithValue("@ParentArtefactId", data.ParentArtefactId);

            cmd.Parameters.AddWithValue("@ArtefactTemplateId", data.ArtefactTemplateId);

            // Any id below 1, including the 0 read from a null column, is sent as NULL.
            if (data.DataStructureId < 1)
                cmd.Parameters.Add("@DataStructureId", SqlDbType.Int).Value = DBNull.Value;
            else
                cmd.Parameters.AddWithValue("@DataStructureId", data.DataStructureId);

            cmd.Parameters.AddWithValue("@ArtefactSummary", data.ArtefactSummary);
            cmd.Parameters.AddWithValue("@ArtefactDetails", data.ArtefactDetails);
            cmd.Parameters.AddWithValue("@OutputNamingTemplate", data.OutputNamingTemplate);
            cmd.Parameters.AddWithValue("@GenerationBehaviourId", data.GenerationBehaviour);

            // Declared as DateTime2 rather than left to AddWithValue, which would send a DateTime
            // as the narrower datetime type; this keeps values such as DateTime.MinValue, which
            // SafeDataReader yields for a null date, within range.
            cmd.Parameters.Add("@LastGeneratedAt", SqlDbType.DateTime2, 7).Value = data.LastGeneratedAt;

            cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Called only on return code 0, after the procedure has set the output parameters.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactDTO data)
        {
            data.ArtefactId = (int)cmd.Parameters["@ArtefactId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// CSLA's ConnectionManager shares one open connection per connection string in the current
        /// context and counts references, so each caller's using releases one reference; false
        /// tells it the argument is a connection string rather than a configuration name.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}

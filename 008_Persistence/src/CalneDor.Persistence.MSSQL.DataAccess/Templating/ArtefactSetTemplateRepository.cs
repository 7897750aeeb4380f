/*
 * Reads and writes artefact set templates in SQL Server through stored procedures. Besides the
 * flat list and single-row fetch, it builds a category tree from a flat result set, attaching each
 * row under a parent already placed in the tree. Reads run inside a transaction scope that is
 * completed only after a zero return code. The async insert and update paths share one parameter
 * builder and copy the procedure's output values for id and timestamps back into the caller's DTO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Templating;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    public class ArtefactSetTemplateRepository : IArtefactSetTemplateRepository
    {
        /// <summary>
        /// Source of the connection string; the only state held between calls.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactSetTemplateRepository(
            ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Loads all templates with the lightweight field set, so Sequence and the audit fields
        /// stay at their default values in every returned DTO.
        /// </summary>
        public async Task<IList<ArtefactSetTemplateDTO>> FetchListAsync()
        {
            IList<ArtefactSetTemplateDTO> list = new List<ArtefactSetTemplateDTO>();
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactSetTemplateList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        AddReturnParameter(cmd);
                        // Return and output parameters are filled only after this reader is
                        // closed, so the return code is read after its using block.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            while (dr.Read())
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                        var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        // 0 is success, 1 is a database error, 2 is an incorrect row count, and
                        // any other value raises UnknownReturnValueException.
                        if (returnValue != 0)
                        {
                            if (returnValue == 1)
                                throw new UnknownDatabaseException();
                            if (returnValue == 2)
                                throw new IncorrectRowCountException();
                            throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }

            return list;
        }

        /// <summary>
        /// Builds a forest from a flat node list in a single pass over the rows. Rows must arrive
        /// with each parent before its children, because AddToTree only searches nodes that are
        /// already placed.
        /// </summary>
        public async Task<IList<ArtefactSetTemplateTreeNodeDTO>> FetchTreeAsync()
        {
            IList<ArtefactSetTemplateTreeNodeDTO> tree = new List<ArtefactSetTemplateTreeNodeDTO>();
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactSetTemplateTree_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            while (dr.Read())
                            {
                                var node = LoadTreeNodeDTO(dr);
                                // A row whose parent is not found yet, or whose parent is a
                                // template set, is read but not added anywhere.
                                AddToTree(tree, node);
                            }
                        var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        if (returnValue != 0)
                        {
                            if (returnValue == 1)
                                throw new UnknownDatabaseException();
                            if (returnValue == 2)
                                throw new IncorrectRowCountException();
                            throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }

            return tree;
        }

        /// <summary>
        /// Returns null when the procedure yields no row and a zero return code. Only the first row
        /// is read when there are several.
        /// </summary>
        public async Task<ArtefactSetTemplateDTO> FetchAsync(int artefactSetTemplateId)
        {
            ArtefactSetTemplateDTO data = null;
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactSetTemplate_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactSetTemplateId", artefactSetTemplateId);
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            if (dr.Read())
                                data = LoadDTO(dr, Fieldset.All);
                        var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        if (returnValue != 0)
                        {
                            if (returnValue == 1)
                                throw new UnknownDatabaseException();
                            if (returnValue == 2)
                                throw new IncorrectRowCountException();
                            throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }

            return data;
        }

        /// <summary>
        /// Unlike the read methods, it opens no transaction scope here and so runs in whatever
        /// ambient transaction exists. The given DTO is changed in place and returned.
        /// </summary>
        public async Task<ArtefactSetTemplateDTO> InsertAsync(ArtefactSetTemplateDTO data)
        {
            using (var cn = GetConnectionManager())
            {
                using (var cmd = cn.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplate_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    if (returnValue != 0)
                    {
                        if (returnValue == 1)
                            throw new UnknownDatabaseException();
                        if (returnValue == 2)
                            throw new IncorrectRowCountException();
                        throw new UnknownReturnValueException();
                    }
                    // Reached only on return code 0, so a failed insert leaves the caller's id and
                    // timestamps untouched.
                    UpdateDTOForManagedFields(cmd, data);
                }
            }

            return data;
        }

        /// <summary>
        /// Return code 3 is the only addition to the insert flow and maps to ConcurrencyException.
        /// </summary>
        public async Task<ArtefactSetTemplateDTO> UpdateAsync(ArtefactSetTemplateDTO data)
        {
            using (var cn = GetConnectionManager())
            {
                using (var cmd = cn.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplate_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    if (returnValue != 0)
                    {
                        if (returnValue == 1)
                            throw new UnknownDatabaseException();
                        if (returnValue == 2)
                            throw new IncorrectRowCountException();
                        if (returnValue == 3)
                            throw new ConcurrencyException();
                        throw new UnknownReturnValueException();
                    }
                    UpdateDTOForManagedFields(cmd, data);
                }
            }

            return data;
        }

        /// <summary>
        /// Deletes by id. The procedure reports problems only through the return code, so a
        /// non-zero value such as 2 becomes an exception here.
        /// </summary>
        public async Task DeleteAsync(int artefactSetTemplateId)
        {
            using (var cn = GetConnectionManager())
            {
                using (var cmd = cn.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplate_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactSetTemplateId", artefactSetTemplateId);
                    AddReturnParameter(cmd);
                    await cmd.ExecuteNonQueryAsync();
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    if (returnValue != 0)
                    {
                        if (returnValue == 1)
                            throw new UnknownDatabaseException();
                        if (returnValue == 2)
                            throw new IncorrectRowCountException();
                        throw new UnknownReturnValueException();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the current row by column name. The procedure column ArtefactTemplateSourceId feeds
        /// the DTO property CodeGenTemplateSourceId, and the parameter builder sends it back under
        /// the column's name.
        /// </summary>
        private ArtefactSetTemplateDTO LoadDTO(
            SafeDataReader dr,
            Fieldset fieldset)
        {
            var data = new ArtefactSetTemplateDTO();
            data.ArtefactSetTemplateId = dr.GetInt32("ArtefactSetTemplateId");
            data.ArtefactSetTemplateCode = dr.GetString("ArtefactSetTemplateCode");
            data.ArtefactSetTemplateName = dr.GetString("ArtefactSetTemplateName");
            data.ArtefactSetTemplateDescription = dr.GetString("ArtefactSetTemplateDescription");
            data.CodeGenTemplateSourceId = dr.GetInt32("ArtefactTemplateSourceId");
            data.ArtefactSetTemplateCategoryId = dr.GetInt32("ArtefactSetTemplateCategoryId");
            // Sequence belongs to the full field set here together with the audit columns, so a
            // lightweight list DTO has Sequence 0.
            if (fieldset == Fieldset.All)
            {
                data.Sequence = dr.GetInt32("Sequence");
                data.CreatedAt = dr.GetDateTime("CreatedAt");
                data.CreatedBy = dr.GetString("CreatedBy");
                data.UpdatedAt = dr.GetDateTime("UpdatedAt");
                data.UpdatedBy = dr.GetString("UpdatedBy");
            }

            return data;
        }

        /// <summary>
        /// NodeTypeId is read as Int32 and cast to the enum. Only template-set nodes are marked
        /// selectable; every other node type is not.
        /// </summary>
        private ArtefactSetTemplateTreeNodeDTO LoadTreeNodeDTO(SafeDataReader dr)
        {
            var data = new ArtefactSetTemplateTreeNodeDTO
            {
                NodeId = dr.GetInt32("NodeId"),
                ParentNodeId = dr.GetInt32("ParentNodeId"),
                NodeName = dr.GetString("NodeName"),
                NodeType = (TemplateTreeNodeTypes)dr.GetInt32("NodeTypeId"),
            };
            data.IsSelectable = data.NodeType == TemplateTreeNodeTypes.TemplateSet;
            return data;
        }

        /// <summary>
        /// A ParentNodeId of 0 marks a root. Because SafeDataReader turns a null ParentNodeId into
        /// 0, a null parent also makes the node a root.
        /// </summary>
        private void AddToTree(IList<ArtefactSetTemplateTreeNodeDTO> tree, ArtefactSetTemplateTreeNodeDTO newNode)
        {
            if (newNode.ParentNodeId == 0)
            {
                tree.Add(newNode);
            }
            else
            {
                var parentNode = FindCategoryNodeById(tree, newNode.ParentNodeId);
                if (parentNode != null)
                    parentNode.Children.Add(newNode);
            }
        }

        /// <summary>
        /// Depth-first search that returns the first match. Template-set nodes are neither matched
        /// nor searched into, so only other node types can become parents. For example, with rows
        /// (1, parent 0), (2, parent 1) and (5, parent 2, TemplateSet), node 2 ends up under 1 and
        /// node 5 under 2.
        /// </summary>
        private ArtefactSetTemplateTreeNodeDTO FindCategoryNodeById(IList<ArtefactSetTemplateTreeNodeDTO> nodes, int nodeId)
        {
            foreach (var node in nodes)
            {
                if (node.NodeType != TemplateTreeNodeTypes.TemplateSet)
                {
                    if (node.NodeId == nodeId)
                        return node;
                    else
                    {
                        var child = FindCategoryNodeById(node.Children, nodeId);
                        if (child != null)
                            return child;
                    }
                }
            }
            return null;
        }

        private void AddInsertParametersWithValues(
            SqlCommand cmd,
            ArtefactSetTemplateDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(
            SqlCommand cmd,
            ArtefactSetTemplateDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Id, CreatedAt and UpdatedAt go in as InputOutput so that the procedure can overwrite
        /// them; all other values are input only.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(
            SqlCommand cmd,
            ArtefactSetTemplateDTO data)
        {
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateId", data.ArtefactSetTemplateId);
            cmd.Parameters["@ArtefactSetTemplateId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateCode", data.ArtefactSetTemplateCode);
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateName", data.ArtefactSetTemplateName);
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateDescription", data.ArtefactSetTemplateDescription);
            cmd.Parameters.AddWithValue("@ArtefactTemplateSourceId", data.CodeGenTemplateSourceId);
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateCategoryId", data.ArtefactSetTemplateCategoryId);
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
        /// Casts the output values directly, so it must be called only after a successful execute
        /// that set all three parameters.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactSetTemplateDTO data)
        {
            data.ArtefactSetTemplateId = (int)cmd.Parameters["@ArtefactSetTemplateId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// The false flag tells Csla that the argument is a connection string rather than a
        /// configuration name. Disposing the returned manager releases this use of the shared
        /// connection.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("DBName"), false);
        }

        /// <summary>
        /// All adds Sequence and the audit columns to what LoadDTO reads; LightweightList reads
        /// only the identifying and descriptive columns.
        /// </summary>
        private enum Fieldset : byte
        {
            All = 0,
            LightweightList = 1
        }
    }
}

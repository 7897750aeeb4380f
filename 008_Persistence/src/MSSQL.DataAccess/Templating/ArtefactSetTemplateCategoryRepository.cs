/*
 * Maps ArtefactSetTemplateCategory rows to and from ArtefactSetTemplateCategoryDTO through SQL
 * Server stored procedures, and builds a category tree from a separate tree procedure. Every
 * public method is async, opens a Csla ConnectionManager for the "DBName" connection string and
 * checks the procedure's integer return value after execution. A return value of 0 is success, 1
 * and 2 raise typed exceptions, 3 raises ConcurrencyException only for updates, and anything else
 * raises UnknownReturnValueException. FetchTreeAsync attaches each node to its parent through
 * AddToTree and FindCategoryNodeById as rows arrive. Insert and update share a parameter builder
 * whose InputOutput parameters return the id and timestamps into the caller's DTO.
 */
using Csla.Configuration;
using CalneDor.Core;
using CalneDor.Core.Templating;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using C = Csla.Data;
using SQL = System.Data.SqlClient;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    public class ArtefactSetTemplateCategoryRepository : IArtefactSetTemplateCategoryRepository
    {
        /// <summary>
        /// Holds the source of the connection string for GetConnectionManager; the constructor sets
        /// it once.
        /// </summary>
        readonly ConnectionAddressManager _addressManager;

        public ArtefactSetTemplateCategoryRepository(ConnectionAddressManager addressManager)
        {
            this._addressManager = addressManager;
        }

        /// <summary>
        /// FetchListAsync uses LightweightList, so its entries keep default CreatedAt, CreatedBy,
        /// UpdatedAt and UpdatedBy; only All reads those columns.
        /// </summary>
        private enum Fieldset : byte { All, LightweightList }   // An enum that declares each fieldset.  All fields should be covered in at least one fieldset.  Multiple fields may exist in multiple fieldsets.

        /// <summary>
        /// Returns every category the list procedure yields, in reader order, as lightweight DTOs;
        /// no rows gives an empty list.
        /// </summary>
        public async Task<IList<ArtefactSetTemplateCategoryDTO>> FetchListAsync()
        {
            ArtefactSetTemplateCategoryDTO data = null;
            IList<ArtefactSetTemplateCategoryDTO> list = new List<ArtefactSetTemplateCategoryDTO>();

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactSetTemplateCategoryList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        AddReturnParameter(cmd);
                        // Csla's SafeDataReader turns database nulls into defaults such as 0,
                        // empty string and false before LoadDTO reads them.
                        using (var dr = new C.SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                data = LoadDTO(dr, Fieldset.LightweightList);
                                list.Add(data);
                            }
                        }
                        // Read after the reader is closed, because ADO.NET fills return parameters
                        // only at that point.
                        int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        switch (returnValue)
                        {
                            case 0: break;
                            case 1: throw new UnknownDatabaseException();
                            case 2: throw new IncorrectRowCountException();
                            default: throw new UnknownReturnValueException();
                        }
                    }
                }
                // Reached only when no exception was thrown, so a failing return value leaves the
                // scope incomplete on disposal.
                ts.Complete();
            }

            return list;
        }

        /// <summary>
        /// Returns the root nodes of a forest, with deeper nodes inside their parents' Children.
        /// Each node is attached as soon as its row is read, so a parent's row must come before its
        /// children's. Example: rows (1, parent 0, category), (2, parent 1, category), (7, parent
        /// 2, batch) give one root, 1, whose child 2 holds batch 7.
        /// </summary>
        public async Task<IList<ArtefactSetTemplateCategoryTreeNodeDTO>> FetchTreeAsync()
        {
            var tree = new List<ArtefactSetTemplateCategoryTreeNodeDTO>();
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactSetTemplateTree_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        AddReturnParameter(cmd);
                        using (var dr = new C.SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                ArtefactSetTemplateCategoryTreeNodeDTO dto = LoadTreeNodeDTO(dr);
                                // Mutates tree in place. If a row names a parent that is not yet
                                // in the tree, or a parent that is a batch node, no parent is
                                // found and the Add inside AddToTree throws.
                                AddToTree(tree, dto);
                            }
                        }
                        switch ((int)cmd.Parameters["@ReturnValue"].Value)
                        {
                            case 0: break;
                            case 1: throw new UnknownDatabaseException();
                            case 2: throw new IncorrectRowCountException();
                            default: throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }
            return tree;
        }

        /// <summary>
        /// Reads with Fieldset.All; when the procedure returns 0 with no row, the result is null.
        /// </summary>
        public async Task<ArtefactSetTemplateCategoryDTO> FetchAsync(int artefactSetTemplateCategoryId)
        {
            ArtefactSetTemplateCategoryDTO data = null;

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactSetTemplateCategory_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactSetTemplateCategoryId", artefactSetTemplateCategoryId);
                        AddReturnParameter(cmd);
                        using (var dr = new C.SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            if (dr.Read())
                                data = LoadDTO(dr, Fieldset.All);
                        }
                        switch ((int)cmd.Parameters["@ReturnValue"].Value)
                        {
                            case 0: break;
                            case 1: throw new UnknownDatabaseException();
                            case 2: throw new IncorrectRowCountException();
                            default: throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }
            return data;
        }

        /// <summary>
        /// Returns the same DTO instance with its id and timestamps replaced by the values the
        /// procedure wrote back; return value 3 is unmapped here.
        /// </summary>
        public async Task<ArtefactSetTemplateCategoryDTO> InsertAsync(ArtefactSetTemplateCategoryDTO data)
        {

            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateCategory_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            {
                                // Copying only on success leaves the caller's DTO unchanged when
                                // the insert fails.
                                UpdateDTOForManagedFields(cmd, data);
                                break;
                            }
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Follows the same flow as InsertAsync, with return value 3 reported as
        /// ConcurrencyException.
        /// </summary>
        public async Task<ArtefactSetTemplateCategoryDTO> UpdateAsync(ArtefactSetTemplateCategoryDTO data)
        {

            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateCategory_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            {
                                UpdateDTOForManagedFields(cmd, data);
                                break;
                            }
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        case 3: throw new ConcurrencyException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Deletes by id; return value 3 has no case here and falls to UnknownReturnValueException.
        /// </summary>
        public async Task DeleteAsync(int artefactSetTemplateCategoryId)
        {

            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateCategory_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactSetTemplateCategoryId", artefactSetTemplateCategoryId);
                    AddReturnParameter(cmd);
                    await cmd.ExecuteNonQueryAsync();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {

                        case 0: break;
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }
        }

        #region Helpers

        /// <summary>
        /// Builds a DTO from the current row by column name. A null parent column reads as 0
        /// through SafeDataReader, which matches the parameter builder sending NULL for any parent
        /// id not above 0.
        /// </summary>
        private ArtefactSetTemplateCategoryDTO LoadDTO(C.SafeDataReader dr, Fieldset fieldset)
        {
            var dto = new ArtefactSetTemplateCategoryDTO();

            dto.ArtefactSetTemplateCategoryId = dr.GetInt32("ArtefactSetTemplateCategoryId");
            dto.ArtefactSetTemplateCategoryCode = dr.GetString("ArtefactSetTemplateCategoryCode");
            dto.ArtefactSetTemplateCategoryName = dr.GetString("ArtefactSetTemplateCategoryName");
            dto.ParentArtefactSetTemplateCategoryId = dr.GetInt32("ParentArtefactSetTemplateCategoryId");
            dto.CodeGenTemplateSourceId = dr.GetInt32("CodeGenTemplateSourceId");
            dto.IsActive = dr.GetBoolean("IsActive");
            dto.IsEnabled = dr.GetBoolean("IsEnabled");
            dto.Sequence = dr.GetInt32("Sequence");
            if (fieldset == Fieldset.All)
            {
                dto.CreatedAt = dr.GetDateTime("CreatedAt");
                dto.CreatedBy = dr.GetString("CreatedBy");
                dto.UpdatedAt = dr.GetDateTime("UpdatedAt");
                dto.UpdatedBy = dr.GetString("UpdatedBy");
            }

            return dto;
        }

        /// <summary>
        /// Maps one tree row, casting NodeTypeId straight to TemplateTreeNodeTypes. ArtefactTypeId
        /// is read only for TemplateBatch nodes and is narrowed to byte before the enum cast; in an
        /// unchecked context, 3 stays 3 and 259 wraps to 3. Only batch nodes are marked selectable,
        /// and the other nodes keep the default ArtefactType.
        /// </summary>
        private ArtefactSetTemplateCategoryTreeNodeDTO LoadTreeNodeDTO(C.SafeDataReader dr)
        {
            var dto = new ArtefactSetTemplateCategoryTreeNodeDTO();
            dto.NodeId = dr.GetInt32("NodeId");
            dto.ParentNodeId = dr.GetInt32("ParentNodeId");
            dto.NodeName = dr.GetString("NodeName");
            dto.NodeType = (TemplateTreeNodeTypes)dr.GetInt32("NodeTypeId");
            if (dto.NodeType == TemplateTreeNodeTypes.TemplateBatch)
            {
                dto.ArtefactType = (ArtefactTypes)(byte)dr.GetInt32("ArtefactTypeId");
            }
            dto.IsSelectable = (dto.NodeType == TemplateTreeNodeTypes.TemplateBatch);
            return dto;
        }

        /// <summary>
        /// A ParentNodeId of 0 marks a root. Any other node goes into the Children of the matching
        /// category node, wherever it sits in the tree.
        /// </summary>
        private void AddToTree(IList<ArtefactSetTemplateCategoryTreeNodeDTO> tree, ArtefactSetTemplateCategoryTreeNodeDTO newNode)
        {
            if (newNode.ParentNodeId == 0)
            {
                tree.Add(newNode);
            }
            else
            {
                var parentNode = FindCategoryNodeById(tree, newNode.ParentNodeId);
                parentNode.Children.Add(newNode);
            }
        }

        /// <summary>
        /// Searches category nodes depth-first in list order and skips batch nodes together with
        /// their subtrees, so a batch is never returned as a parent. It returns the first match or
        /// null, and walks the tree from the top on every call.
        /// </summary>
        private ArtefactSetTemplateCategoryTreeNodeDTO FindCategoryNodeById(IList<ArtefactSetTemplateCategoryTreeNodeDTO> nodes, int nodeId)
        {
            foreach (var node in nodes)
            {
                if (node.NodeType == TemplateTreeNodeTypes.TemplateBatch)
                {
                    continue;
                }
                if (node.NodeId == nodeId)
                {
                    return node;
                }
                var foundNode = FindCategoryNodeById(node.Children, nodeId);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Insert and update send identical parameters; both delegate to the shared builder.
        /// </summary>
        private void AddInsertParametersWithValues(SQL.SqlCommand cmd, ArtefactSetTemplateCategoryDTO data)
        {

            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SQL.SqlCommand cmd, ArtefactSetTemplateCategoryDTO data)
        {

            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Sends every DTO field. The id, CreatedAt and UpdatedAt are InputOutput so that
        /// UpdateDTOForManagedFields can read back what the procedure assigns, and the builder adds
        /// the return parameter itself.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SQL.SqlCommand cmd, ArtefactSetTemplateCategoryDTO data)
        {
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateCategoryId", data.ArtefactSetTemplateCategoryId);
            cmd.Parameters["@ArtefactSetTemplateCategoryId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateCategoryCode", data.ArtefactSetTemplateCategoryCode);
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateCategoryName", data.ArtefactSetTemplateCategoryName);
            // A parent id of 0 or below is sent as SQL NULL with an explicit Int type. For
            // example, 0 becomes NULL for a root category, while 12 is sent as 12.
            if (data.ParentArtefactSetTemplateCategoryId > 0)
            {
                cmd.Parameters.AddWithValue("@ParentArtefactSetTemplateCategoryId", data.ParentArtefactSetTemplateCategoryId);
            }
            else
            {
                cmd.Parameters.Add("@ParentArtefactSetTemplateCategoryId", SqlDbType.Int).Value = DBNull.Value;
            }
            cmd.Parameters.AddWithValue("@CodeGenTemplateSourceId", data.CodeGenTemplateSourceId);
            cmd.Parameters.AddWithValue("@IsActive", data.IsActive);
            cmd.Parameters.AddWithValue("@IsEnabled", data.IsEnabled);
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
        /// Copies the values the procedure wrote into the three InputOutput parameters back onto
        /// the DTO; it requires the shared builder to have declared them.
        /// </summary>
        private void UpdateDTOForManagedFields(SQL.SqlCommand cmd, ArtefactSetTemplateCategoryDTO data)
        {
            data.ArtefactSetTemplateCategoryId = (int)cmd.Parameters["@ArtefactSetTemplateCategoryId"].Value; ;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SQL.SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Passing false tells Csla the argument is a connection string, not a configuration name.
        /// Csla shares an open connection for that string within the current context, and disposal
        /// releases this use of it.
        /// </summary>
        private C.ConnectionManager<SQL.SqlConnection> GetConnectionManager()
        {
            return C.ConnectionManager<SQL.SqlConnection>
              .GetManager(this._addressManager.GetDBConnectionString("DBName"), false);
        }

        #endregion
    }
}

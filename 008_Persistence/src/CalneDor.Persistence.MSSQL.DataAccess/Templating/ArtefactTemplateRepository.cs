/*
 * Reads and writes artefact template rows in SQL Server through stored procedures, and maps each
 * result row into a DTO. Every public method creates a command on a connection from
 * GetConnectionManager, adds a return-value parameter, runs the procedure, and then turns its
 * integer return code into either success (0) or a typed exception. The three fetch methods run
 * inside a scope from TransactionScopeFactory, which they complete only after the return code is
 * 0; insert, update and delete open no scope of their own. Insert and update write the identifier
 * and timestamps that the procedure sends back through InputOutput parameters into the caller's
 * DTO. FetchTreeAsync nests flat rows into a tree and needs each parent row to arrive before its
 * children.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core;
using CalneDor.Core.Templating;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
  public class ArtefactTemplateRepository : IArtefactTemplateRepository
  {
    /// <summary>
    /// Supplies the connection string, looked up under the name "CalneDor", for every command this
    /// repository runs.
    /// </summary>
    private readonly ConnectionAddressManager _addressManager;

    /// <summary>
    /// Tells LoadDTO how many columns to read: All reads every column including the audit fields,
    /// while LightweightList reads only the first eight core columns that the list procedure
    /// returns.
    /// </summary>
    private enum Fieldset : byte
    {
      All,
      LightweightList
    }


    public ArtefactTemplateRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }

    #region List

    /// <summary>
    /// Returns one lightweight DTO per row; a procedure that returns no rows with code 0 yields an
    /// empty list rather than null.
    /// </summary>
    public async Task<IList<ArtefactTemplateDTO>> FetchListAsync()
    {
      IList<ArtefactTemplateDTO> list = new List<ArtefactTemplateDTO>();

      using (TransactionScope ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
        {
          using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spArtefactTemplateList_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            AddReturnParameter(cmd);

            // The return value is read only after this reader is disposed, because SqlClient fills
            // output and return parameters only once the reader is closed.
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              while (dr.Read())
              {
                list.Add(LoadDTO(dr, Fieldset.LightweightList));
              }
            }

            // Code 1 and code 2 each map to their own exception, and any code other than 0 throws,
            // so a caller never receives a partial list together with an error code.
            switch ((int)cmd.Parameters["@ReturnValue"].Value)
            {
              case 1:
                throw new UnknownDatabaseException();
              case 2:
                throw new IncorrectRowCountException();
              default:
                throw new UnknownReturnValueException();
              // C# does not care about the order of case labels, so placing case 0 after default
              // still sends 0 here.
              case 0:
                break;
            }
          }
        }

        // This line is reached only if no exception was thrown, so a failing return code leaves
        // the scope uncompleted.
        ts.Complete();
      }

      return list;
    }

    #endregion

    #region Tree

    /// <summary>
    /// Returns only the top-level nodes; deeper nodes can be reached only through each node's
    /// Children collection.
    /// </summary>
    public async Task<IList<ArtefactTemplateTreeNodeDTO>> FetchTreeAsync()
    {
      IList<ArtefactTemplateTreeNodeDTO> tree = new List<ArtefactTemplateTreeNodeDTO>();

      using (TransactionScope ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
        {
          using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spArtefactTemplateTree_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            AddReturnParameter(cmd);

            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              while (dr.Read())
              {
                var newNode = LoadTreeNodeDTO(dr);
                // Each node is attached as soon as it is read, so its parent must already be in
                // the tree when its row comes up.
                AddToTree(tree, newNode);
              }
            }

            switch ((int)cmd.Parameters["@ReturnValue"].Value)
            {
              case 1:
                throw new UnknownDatabaseException();
              case 2:
                throw new IncorrectRowCountException();
              default:
                throw new UnknownReturnValueException();
              case 0:
                break;
            }
          }
        }

        ts.Complete();
      }

      return tree;
    }

    #endregion

    #region Standard DAL Methods

    /// <summary>
    /// Returns null when the procedure succeeds but returns no row, so callers must treat null as
    /// "not found".
    /// </summary>
    public async Task<ArtefactTemplateDTO> FetchAsync(int artefactTemplateId)
    {
      ArtefactTemplateDTO data = null;

      using (TransactionScope ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
        {
          using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spArtefactTemplate_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@ArtefactTemplateId", artefactTemplateId);

            AddReturnParameter(cmd);

            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              // Only the first row is read; any further rows are ignored.
              if (dr.Read())
              {
                data = LoadDTO(dr, Fieldset.All);
              }
            }

            switch ((int)cmd.Parameters["@ReturnValue"].Value)
            {
              case 1:
                throw new UnknownDatabaseException();
              case 2:
                throw new IncorrectRowCountException();
              default:
                throw new UnknownReturnValueException();
              case 0:
                break;
            }
          }
        }

        ts.Complete();
      }

      return data;
    }

    /// <summary>
    /// Mutates and returns the same DTO instance that was passed in, with the identifier and
    /// timestamps filled in by the procedure.
    /// </summary>
    public async Task<ArtefactTemplateDTO> InsertAsync(ArtefactTemplateDTO data)
    {
      using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
      {
        using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spArtefactTemplate_Insert";
          cmd.CommandType = CommandType.StoredProcedure;

          // This helper also adds @ReturnValue, so calling AddReturnParameter here as well would
          // add a duplicate parameter.
          AddInsertParametersWithValues(cmd, data);

          await cmd.ExecuteNonQueryAsync();

          switch ((int)cmd.Parameters["@ReturnValue"].Value)
          {
            case 1:
              throw new UnknownDatabaseException();
            case 2:
              throw new IncorrectRowCountException();
            default:
              throw new UnknownReturnValueException();
            case 0:
              // Managed fields are copied back only on success, so a thrown error leaves the DTO's
              // identifier and timestamps as they were.
              UpdateDTOForManagedFields(cmd, data);
              break;
          }
        }
      }

      return data;
    }

    /// <summary>
    /// Sends the same parameter set as insert; the procedure decides which of the values it uses.
    /// </summary>
    public async Task<ArtefactTemplateDTO> UpdateAsync(ArtefactTemplateDTO data)
    {
      using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
      {
        using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spArtefactTemplate_Update";
          cmd.CommandType = CommandType.StoredProcedure;

          AddUpdateParametersWithValues(cmd, data);

          await cmd.ExecuteNonQueryAsync();

          switch ((int)cmd.Parameters["@ReturnValue"].Value)
          {
            case 1:
              throw new UnknownDatabaseException();
            case 2:
              throw new IncorrectRowCountException();
            // Return code 3 is handled only here, where it is raised as a ConcurrencyException;
            // the other methods treat 3 as an unknown return value.
            case 3:
              throw new ConcurrencyException();
            default:
              throw new UnknownReturnValueException();
            case 0:
              UpdateDTOForManagedFields(cmd, data);
              break;
          }
        }
      }

      return data;
    }

    /// <summary>
    /// Sends only the identifier; deleting succeeds only on return code 0, and there is no result
    /// to return.
    /// </summary>
    public async Task DeleteAsync(int artefactTemplateId)
    {
      using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
      {
        using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spArtefactTemplate_Delete";
          cmd.CommandType = CommandType.StoredProcedure;

          cmd.Parameters.AddWithValue("@ArtefactTemplateId", artefactTemplateId);

          AddReturnParameter(cmd);

          await cmd.ExecuteNonQueryAsync();

          switch ((int)cmd.Parameters["@ReturnValue"].Value)
          {
            case 1:
              throw new UnknownDatabaseException();
            case 2:
              throw new IncorrectRowCountException();
            default:
              throw new UnknownReturnValueException();
            case 0:
              break;
          }
        }
      }
    }

    #endregion

    #region Standard DAL Load/Insert/Update Helper Methods

    /// <summary>
    /// Both fieldsets read the first eight columns, so the list procedure must return at least
    /// those columns, and the single-row fetch procedure must return every column read here.
    /// </summary>
    private ArtefactTemplateDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new ArtefactTemplateDTO();

      data.ArtefactTemplateId = dr.GetInt32("ArtefactTemplateId");
      data.CodeGenTemplateSourceId = dr.GetInt32("CodeGenTemplateSourceId");
      data.CodeGenTemplateSourceCode = dr.GetString("CodeGenTemplateSourceCode");
      data.ArtefactTemplateCode = dr.GetString("ArtefactTemplateCode");
      data.ArtefactTemplateName = dr.GetString("ArtefactTemplateName");
      data.ArtefactTemplateDescription = dr.GetString("ArtefactTemplateDescription");
      // The type column is read as a byte and cast straight to the enum, so the column must come
      // back as a single byte.
      data.ArtefactType = (ArtefactTypes)dr.GetByte("ArtefactTypeId");
      data.RequiresDataStructure = dr.GetBoolean("RequiresDataStructure");

      if (fieldset == Fieldset.All)
      {
        data.GenerationTemplatePath = dr.GetString("GenerationTemplatePath");
        data.DocumentationTemplatePath = dr.GetString("DocumentationTemplatePath");
        data.PrimaryGenerationLanguageCode = dr.GetString("PrimaryGenerationLanguageCode");
        data.ArtefactNameTemplate = dr.GetString("ArtefactNameTemplate");
        data.ArtefactSummaryTemplate = dr.GetString("ArtefactSummaryTemplate");
        // The DTO property OutputNamingTemplate is filled from the column OutputNameTemplate; the
        // names differ on purpose in the mapping.
        data.OutputNamingTemplate = dr.GetString("OutputNameTemplate");
        // The encoding column is read as a 16-bit integer before the cast to the enum.
        data.OutputEncoding = (OutputEncodings)dr.GetInt16("OutputEncodingId");
        data.ArtefactTemplateCategoryId = dr.GetInt32("ArtefactTemplateCategoryId");
        data.IsActive = dr.GetBoolean("IsActive");
        data.IsEnabled = dr.GetBoolean("IsEnabled");
        data.Sequence = dr.GetInt32("Sequence");

        data.CreatedAt = dr.GetDateTime("CreatedAt");
        data.CreatedBy = dr.GetString("CreatedBy");
        data.UpdatedAt = dr.GetDateTime("UpdatedAt");
        data.UpdatedBy = dr.GetString("UpdatedBy");
      }

      return data;
    }

    /// <summary>
    /// Builds one tree node per row; ArtefactType is set only for artefact template nodes, so
    /// category nodes keep the enum's default value.
    /// </summary>
    private ArtefactTemplateTreeNodeDTO LoadTreeNodeDTO(SafeDataReader dr)
    {
      var data = new ArtefactTemplateTreeNodeDTO();

      data.NodeId = dr.GetInt32("NodeId");
      data.ParentNodeId = dr.GetInt32("ParentNodeId");
      data.NodeName = dr.GetString("NodeName");
      data.NodeType = (TemplateTreeNodeTypes)dr.GetInt32("NodeTypeId");

      if (data.NodeType == TemplateTreeNodeTypes.ArtefactTemplate)
      {
        // Here the type column is read as a 32-bit integer and narrowed to byte, unlike the byte
        // read in LoadDTO.
        data.ArtefactType = (ArtefactTypes)(byte)dr.GetInt32("ArtefactTypeId");
      }

      data.RequiresDataStructure = dr.GetBoolean("RequiresDataStructure");
      data.IsEnabled = dr.GetBoolean("IsEnabled");

      data.IsSelectable = data.NodeType == TemplateTreeNodeTypes.ArtefactTemplate; // Not selectable unless it's an artefact template

      return data;
    }

    /// <summary>
    /// A ParentNodeId of 0 marks a root; any other value must match a category node that is already
    /// in the tree.
    /// </summary>
    private void AddToTree(IList<ArtefactTemplateTreeNodeDTO> tree, ArtefactTemplateTreeNodeDTO newNode)
    {
      if (newNode.ParentNodeId == 0)
      {
        // Top level node, just add it
        tree.Add(newNode);
        return;
      }

      var existingParent = FindCategoryNodeById(tree, newNode.ParentNodeId);
      // A node whose parent cannot be found is dropped without any error, so its row never appears
      // in the returned tree.
      if (existingParent == null)
      {
        // This will not happen given the ordering of SQL query results
        return;
      }

      existingParent.Children.Add(newNode);
    }

    // Not the best performance, but shouldn't be too many nodes where this might be a problem
    private ArtefactTemplateTreeNodeDTO FindCategoryNodeById(IList<ArtefactTemplateTreeNodeDTO> nodes, int nodeId)
    {
      // Searches depth first and never enters artefact template nodes. For example, with root
      // category 1 holding category 5 and template 7, searching for 5 recurses into category 1 and
      // returns category 5, while searching for 7 returns null.
      foreach (var node in nodes)
      { // Only interested in category nodes here (parent nodes in the tree)
        if (node.NodeType != TemplateTreeNodeTypes.ArtefactTemplate)
        {
          if (node.NodeId == nodeId) return node;
          var foundInChildren = FindCategoryNodeById(node.Children, nodeId);
          if (foundInChildren != null) return foundInChildren;
        }
      }

      return null;
    }

    /// <summary>
    /// Insert and update currently send identical parameters; each method has its own entry point
    /// so the two can diverge later.
    /// </summary>
    private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactTemplateDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplateDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplateDTO data)
    {
      // Add these parameters regardless of whether DB uses identity for PK or whether the table has managed fields.
      // The SPs can selectively use them if needed.
      cmd.Parameters.AddWithValue("@ArtefactTemplateId", data.ArtefactTemplateId);
      // InputOutput lets the procedure return the identifier it assigns on insert;
      // UpdateDTOForManagedFields reads it back.
      cmd.Parameters["@ArtefactTemplateId"].Direction = ParameterDirection.InputOutput;

      cmd.Parameters.AddWithValue("@ArtefactTemplateCode", data.ArtefactTemplateCode);
      cmd.Parameters.AddWithValue("@ArtefactTemplateName", data.ArtefactTemplateName);
      cmd.Parameters.AddWithValue("@ArtefactTemplateDescription", data.ArtefactTemplateDescription);
      cmd.Parameters.AddWithValue("@ArtefactTypeId", data.ArtefactType);

      // A source id of 0 or less is sent as SQL NULL. The type is given explicitly because a
      // DBNull value alone carries no type from which to infer one.
      if (data.CodeGenTemplateSourceId > 0)
      {
        cmd.Parameters.AddWithValue("@CodeGenTemplateSourceId", data.CodeGenTemplateSourceId);
      }
      else
      {
        cmd.Parameters.Add("@CodeGenTemplateSourceId", SqlDbType.Int).Value = DBNull.Value;
      }

      cmd.Parameters.AddWithValue("@RequiresDataStructure", data.RequiresDataStructure);
      cmd.Parameters.AddWithValue("@GenerationTemplatePath", data.GenerationTemplatePath);
      cmd.Parameters.AddWithValue("@DocumentationTemplatePath", data.DocumentationTemplatePath);
      cmd.Parameters.AddWithValue("@PrimaryGenerationLanguageCode", data.PrimaryGenerationLanguageCode);
      cmd.Parameters.AddWithValue("@ArtefactNameTemplate", data.ArtefactNameTemplate);
      cmd.Parameters.AddWithValue("@ArtefactSummaryTemplate", data.ArtefactSummaryTemplate);
      cmd.Parameters.AddWithValue("@OutputNameTemplate", data.OutputNamingTemplate);
      cmd.Parameters.AddWithValue("@OutputEncodingId", data.OutputEncoding);
      cmd.Parameters.AddWithValue("@ArtefactTemplateCategoryId", data.ArtefactTemplateCategoryId);
      cmd.Parameters.AddWithValue("@IsActive", data.IsActive);
      cmd.Parameters.AddWithValue("@IsEnabled", data.IsEnabled);
      cmd.Parameters.AddWithValue("@Sequence", data.Sequence);

      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      // CreatedAt and UpdatedAt are InputOutput so the procedure can return the timestamps it
      // actually stored.
      cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;

      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;

      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

      // The return parameter is added last here, so insert and update need no separate call to
      // AddReturnParameter.
      AddReturnParameter(cmd);
    }

    /// <summary>
    /// Each cast assumes the procedure set that output; if a parameter comes back as DBNull, the
    /// cast throws InvalidCastException.
    /// </summary>
    private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactTemplateDTO data)
    {
      data.ArtefactTemplateId = (int)cmd.Parameters["@ArtefactTemplateId"].Value;
      data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
      data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
    }

    /// <summary>
    /// Every method reads this parameter by name after execution, so the name must stay the same in
    /// all places.
    /// </summary>
    private void AddReturnParameter(SqlCommand cmd)
    {
      cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
      cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
    }

    private ConnectionManager<SqlConnection> GetConnectionManager()
    {
      // Passing false tells the CSLA ConnectionManager that the argument is a full connection
      // string rather than the name of a configuration entry.
      return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
    }

    #endregion
  }
}

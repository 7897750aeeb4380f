/*
 * Loads and saves the members of a template batch through SQL Server stored procedures and
 * rebuilds the members of one batch into a parent/child tree. FetchListAsync feeds each row to
 * AddToTree. Rows with parent id 0 go at the root, and each other row is attached under a parent
 * found by a depth-first search of the rows loaded so far. Insert and Update share one parameter
 * builder, check the procedure's return code and, on success, copy the id and timestamps that the
 * procedure writes back into the DTO. A parent id of 0 on read and a NULL parameter on write both
 * mean that a member has no parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Templating.DataAccess;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
	public class ArtefactSetTemplateBatchMemberRepository : IArtefactSetTemplateBatchMemberRepository
	{
		/// <summary>
		/// Chooses the columns LoadDTO reads; LightweightList would skip the audit columns, and
		/// every call here passes All.
		/// </summary>
		private enum Fieldset : byte
		{
			All,
			LightweightList
		}
		
		private readonly ConnectionAddressManager _addressManager;

		public ArtefactSetTemplateBatchMemberRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Returns only root members at the top level; deeper members are reachable only through
		/// each parent's Children list.
		/// </summary>
		public async Task<IList<ArtefactSetTemplateBatchMemberDTO>> FetchListAsync(int artefactSetTemplateBatchId)
		{
			IList<ArtefactSetTemplateBatchMemberDTO> tree = new List<ArtefactSetTemplateBatchMemberDTO>();

			using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
			{
				using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spArtefactSetTemplateBatchMemberList_Fetch";
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchId", artefactSetTemplateBatchId);

					// Add return parameter
					AddReturnParameter(cmd);

					// Rows must arrive with each parent before its children, because AddToTree
					// looks the parent up among rows already read; e.g. A(id 1, parent 0), B(id 2,
					// parent 1), C(id 3, parent 2) give the tree [A] with A.Children [B] and
					// B.Children [C].
					using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync())) 
					{
						while (dr.Read())
						{
							ArtefactSetTemplateBatchMemberDTO member = LoadDTO(dr, Fieldset.All);
							AddToTree(tree, member);
						}
					}

					// Check return parameter
					int result = (int) cmd.Parameters["@ReturnValue"].Value;
					// The return code is read after the reader block closes because SqlClient
					// fills return parameters only then; 0 succeeds, 1 and 2 map to specific
					// exceptions, and any other value throws UnknownReturnValueException.
					switch (result)
					{
						case 1:
							throw new UnknownDatabaseException();
						case 2:
							throw new IncorrectRowCountException();
						default:
							if (result != 0)
							{
								throw new UnknownReturnValueException();
							}

							break;
					}
				}
			}
			
			return tree;
		}
		
		/// <summary>
		/// Returns null when the procedure yields no row, and only the first row is mapped if
		/// several come back; the read runs in a suppressed read-committed scope with async flow
		/// enabled.
		/// </summary>
		public async Task<ArtefactSetTemplateBatchMemberDTO?> FetchAsync(int artefactSetTemplateBatchMemberId)
		{
			ArtefactSetTemplateBatchMemberDTO? data = null;
			
			using (TransactionScope ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
				{
					using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spArtefactSetTemplateBatchMember_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;

						cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchMemberId", artefactSetTemplateBatchMemberId);

						// Add return parameter
						AddReturnParameter(cmd);

						using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							if (dr.Read())
							{
								data = LoadDTO(dr, Fieldset.All);
							}
						}

						// Check return parameter
						int result = (int) cmd.Parameters["@ReturnValue"].Value;
						switch (result)
						{
							case 1:
								throw new UnknownDatabaseException();
							case 2:
								throw new IncorrectRowCountException();
							default:
								if (result != 0)
								{
									throw new UnknownReturnValueException();
								}

								break;
						}
					}
				}

				ts.Complete(); // Complete the transaction
			}
			
			return data;
		}
		
		public ArtefactSetTemplateBatchMemberDTO Insert(ArtefactSetTemplateBatchMemberDTO data)
		{
			using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
			{
				using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spArtefactSetTemplateBatchMember_Insert";
					cmd.CommandType = CommandType.StoredProcedure;
					
					AddInsertParametersWithValues(cmd, data);

					// Execute command
					cmd.ExecuteNonQuery();

					// Check return parameter
					int result = (int)cmd.Parameters["@ReturnValue"].Value;
					switch (result)
					{
						case 1:
							throw new UnknownDatabaseException();
						case 2:
							throw new IncorrectRowCountException();
						default:
							if (result != 0)
							{
								throw new UnknownReturnValueException();
							}

							// Copy-back happens only on a 0 result.
							UpdateDTOForManagedFields(cmd, data);

							break;
					}
				}
			}

			return data;
		}

		/// <summary>
		/// Follows the same flow as Insert, except that return code 3 raises ConcurrencyException.
		/// </summary>
		public ArtefactSetTemplateBatchMemberDTO Update(ArtefactSetTemplateBatchMemberDTO data)
		{
			using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
			{
				using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spArtefactSetTemplateBatchMember_Update";
					cmd.CommandType = CommandType.StoredProcedure;
					
					AddUpdateParametersWithValues(cmd, data);

					// Execute command
					cmd.ExecuteNonQuery();

					// Check return parameter
					int result = (int)cmd.Parameters["@ReturnValue"].Value;
					switch (result)
					{
						case 1:
							throw new UnknownDatabaseException();
						case 2:
							throw new IncorrectRowCountException();
						case 3:
							throw new ConcurrencyException();
						default:
							if (result != 0)
							{
								throw new UnknownReturnValueException();
							}

							UpdateDTOForManagedFields(cmd, data);

							break;
					}
				}
			}

			return data;
		}
		
		/// <summary>
		/// Deletes by id only; return codes are checked as in Insert, and nothing is read back.
		/// </summary>
		public void Delete(int artefactSetTemplateBatchMemberId)
		{
			using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
			{
				using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spArtefactSetTemplateBatchMember_Delete";
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchMemberId", artefactSetTemplateBatchMemberId);

					// Add return parameter
					AddReturnParameter(cmd);
					
					// Execute command
					cmd.ExecuteNonQuery();

					// Check return parameter
					int result = (int) cmd.Parameters["@ReturnValue"].Value;
					switch (result)
					{
						case 1:
							throw new UnknownDatabaseException();
						case 2:
							throw new IncorrectRowCountException();
						default:
							if (result != 0)
							{
								throw new UnknownReturnValueException();
							}

							break;
					}
				}
			}
		}

		/// <summary>
		/// A DBNull parent id is read as 0 because SafeDataReader returns defaults for nulls, and 0
		/// is what AddToTree treats as a root; the column names must match the procedure's result
		/// set.
		/// </summary>
		private ArtefactSetTemplateBatchMemberDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			var dataTransferObject = new ArtefactSetTemplateBatchMemberDTO();

			// For all fieldsets
			dataTransferObject.ArtefactSetTemplateBatchMemberId = dr.GetInt32("ArtefactSetTemplateBatchMemberId");
			dataTransferObject.ArtefactSetTemplateBatchMemberCode = dr.GetString("ArtefactSetTemplateBatchMemberCode");
			dataTransferObject.ArtefactSetTemplateBatchId = dr.GetInt32("ArtefactSetTemplateBatchId");
			dataTransferObject.ParentArtefactSetTemplateBatchMemberId = dr.GetInt32("ParentArtefactSetTemplateBatchMemberId");
			dataTransferObject.ArtefactTemplateId = dr.GetInt32("ArtefactTemplateId");
			dataTransferObject.ArtefactNameTemplate = dr.GetString("ArtefactNameTemplate");
			dataTransferObject.EditDuringCreation = dr.GetBoolean("EditDuringCreation");
			dataTransferObject.IsActive = dr.GetBoolean("IsActive");
			dataTransferObject.Sequence = dr.GetInt32("Sequence");
			
			// For Fieldset.All only
			if (fieldset == Fieldset.All)
			{
				dataTransferObject.CreatedAt = dr.GetDateTime("CreatedAt");
				dataTransferObject.CreatedBy = dr.GetString("CreatedBy");
				dataTransferObject.UpdatedAt = dr.GetDateTime("UpdatedAt");
				dataTransferObject.UpdatedBy = dr.GetString("UpdatedBy");
			}

			return dataTransferObject;
		}

		/// <summary>
		/// A nonzero parent id must belong to a member already added to the tree, since the lookup
		/// result is dereferenced directly.
		/// </summary>
		private void AddToTree(IList<ArtefactSetTemplateBatchMemberDTO> tree, ArtefactSetTemplateBatchMemberDTO member)
		{
			if (member.ParentArtefactSetTemplateBatchMemberId == 0)
			{
				tree.Add(member);
			}
			else
			{
				var parent = FindMemberById(tree, member.ParentArtefactSetTemplateBatchMemberId);
				parent!.Children.Add(member);
			}
		}
		
		/// <summary>
		/// Depth-first search: checks each member, then recurses into its Children before moving to
		/// the next sibling, and returns the first match or null. Each added child rescans the tree
		/// built so far, so the work grows with the number of members loaded.
		/// </summary>
		private ArtefactSetTemplateBatchMemberDTO? FindMemberById(IList<ArtefactSetTemplateBatchMemberDTO> members, int memberId)
		{
			foreach (var member in members)
			{
				if (member.ArtefactSetTemplateBatchMemberId == memberId)
					return member;

				var foundMember = FindMemberById(member.Children, memberId);
				if (foundMember != null)
					return foundMember;
			}
			return null;
		}

		private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactSetTemplateBatchMemberDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactSetTemplateBatchMemberDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactSetTemplateBatchMemberDTO data)
		{
			cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchMemberId", data.ArtefactSetTemplateBatchMemberId);
			// InputOutput on the id, CreatedAt and UpdatedAt lets the procedure overwrite them;
			// UpdateDTOForManagedFields reads exactly those three back.
			cmd.Parameters["@ArtefactSetTemplateBatchMemberId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchMemberCode", data.ArtefactSetTemplateBatchMemberCode);
			cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchId", data.ArtefactSetTemplateBatchId);
			// A parent id of 0 or below is sent as SQL NULL, matching the 0 that LoadDTO reads
			// back for a null parent; e.g. a root saved with parent 0 is stored as NULL and
			// reloads as 0.
			if (data.ParentArtefactSetTemplateBatchMemberId > 0)
			{
				cmd.Parameters.AddWithValue("@ParentArtefactSetTemplateBatchMemberId", data.ParentArtefactSetTemplateBatchMemberId);
			}
			else
			{
				cmd.Parameters.Add("@ParentArtefactSetTemplateBatchMemberId", SqlDbType.Int).Value = DBNull.Value;
			}
			cmd.Parameters.AddWithValue("@ArtefactTemplateId", data.ArtefactTemplateId);
			cmd.Parameters.AddWithValue("@ArtefactNameTemplate", data.ArtefactNameTemplate);
			cmd.Parameters.AddWithValue("@EditDuringCreation", data.EditDuringCreation);
			cmd.Parameters.AddWithValue("@IsActive", data.IsActive);
			cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

			// The return parameter is added here, so Insert and Update get it without their own
			// call, while Delete and the fetches add it themselves.
			AddReturnParameter(cmd);
			
		}

		private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactSetTemplateBatchMemberDTO data)
		{
			// The casts assume the procedure leaves an int and two DateTimes here; a DBNull value
			// would fail the cast.
			data.ArtefactSetTemplateBatchMemberId = (int)cmd.Parameters["@ArtefactSetTemplateBatchMemberId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

		private void AddReturnParameter(SqlCommand cmd)
		{
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}

		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			// The false argument tells Csla's ConnectionManager that the value is a full
			// connection string rather than a configured name; the lookup of "DBName" throws
			// ArgumentOutOfRangeException when no entry exists.
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("DBName"), false);
		}
	}
}

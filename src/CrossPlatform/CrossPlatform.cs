/*
 * Contracts for turning leaderboard metadata into a platform storage format and back, in three
 * encodings (Int32 array, byte array, nullable ulong), each with a matching unpack, plus a
 * read-only view of one leaderboard entry.
 */
using UnityEngine;
using System;

namespace CrossPlatform
{
	public interface IPackLeaderboardMetadataInt32Array
	{
		Int32[] PackLeaderboardMetadata( System.Object metadata );
		
		object UnpackLeaderboardMetadata( Int32[] metadataBlob );
		
		/// <summary>
		/// Array length this packer reports for its Int32 blobs.
		/// </summary>
		Int32 ArraySize
		{
			get;
		}
	}

	public interface IPackLeaderboardMetadataByteArray
	{
		Byte[] PackLeaderboardMetadata( System.Object metadata );
		
		object UnpackLeaderboardMetadata( Byte[] metadataBlob );
	}

	public interface IPackLeaderboardMetadataUInt64
	{
		ulong? PackLeaderboardMetadata( System.Object metadata );
		
		object UnpackLeaderboardMetadata( ulong? metadataBlob );
	}

	public interface IPlatformLeaderboardEntry
	{
		string Username { get; }
		Int32 Score { get; }
		Int32 Rank { get; }
		System.Object Metadata { get; }
	}
}

// Stand-in for the host's API: see README.md.
